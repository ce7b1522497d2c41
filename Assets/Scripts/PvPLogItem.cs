using System;

/// <summary>
/// One PvP fight in the player's log, seen from the player's side: whether they attacked or were
/// attacked, whom they fought, when, and whether they won.
/// </summary>
[Serializable]
public class PvPLogItem
{
	/// <summary>
	/// TypeAttack when the player attacked, TypeDefend when the player was attacked.
	/// </summary>
	public int _type;

	public bool _isWin;

	public int _fightWithUID;

	public int _time;

	[NonSerialized]
	public static int TypeAttack = 1;

	[NonSerialized]
	public static int TypeDefend = 2;

	/// <summary>
	/// The event's result is the attacker's: 1 when the attacker won.
	/// </summary>
	public PvPLogItem(PKHistoryEventItem historyEvent)
	{
		bool attacked = historyEvent.GetFromUID() == PlayerGeneralLogicV2.GetUserId();
		_type = attacked ? TypeAttack : TypeDefend;
		_fightWithUID = (int)(attacked ? historyEvent.GetToUID() : historyEvent.GetFromUID());
		_isWin = attacked == (historyEvent.GetResult() == 1);
		_time = historyEvent.GetTime();
	}
}
