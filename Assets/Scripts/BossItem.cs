using System;

/// <summary>
/// The world boss of the current round: its health, when the round opens and ends, the form it
/// has reached, and the group the player fights it in.
/// </summary>
[Serializable]
public class BossItem
{
	/// <summary>
	/// The boss changes form each time it loses another third of its health.
	/// </summary>
	[NonSerialized]
	private static int FormCount = 3;

	private int _bossId;

	private int _curHP;

	private int _maxHP;

	private int _openTime;

	private int _meetTime;

	private int _fightCount;

	private int _group;

	public BossItem(int bossId, int curHP, int maxHP, int openTime, int meetTime, int fightCount)
	{
		_bossId = bossId;
		_curHP = curHP;
		_maxHP = maxHP;
		_openTime = openTime;
		_meetTime = meetTime;
		_fightCount = fightCount;
		// The group follows the player's level when the round is known.
		_group = WorldBossGeneralLogicData.FindGroupIndex(PlayerGeneralLogicV2.GetExpLevel());
	}

	public virtual int GetCurHP()
	{
		return _curHP;
	}

	public virtual int GetMaxHP()
	{
		return _maxHP;
	}

	/// <summary>
	/// 1 at full health, up to FormCount near the end.
	/// </summary>
	public virtual int GetForm()
	{
		if (_maxHP <= 0)
			return 1;
		int form = (int)((1f - (float)_curHP / _maxHP) * FormCount);
		return 1 + Math.Max(0, Math.Min(FormCount - 1, form));
	}

	public virtual int GetGroup()
	{
		return _group;
	}

	/// <summary>
	/// The group the player's ranks and rewards of this round were counted in.
	/// </summary>
	public virtual int GetRankId()
	{
		return _group;
	}

	/// <summary>
	/// True when the round has a group for the player, so its ranks can be shown.
	/// </summary>
	public virtual bool IsExtraOrNull()
	{
		return _group > 0;
	}

	/// <summary>
	/// How many times the player has fought this boss in the round.
	/// </summary>
	public virtual int GetFightCount()
	{
		return _fightCount;
	}

	/// <summary>
	/// When the round ends, in local time.
	/// </summary>
	public virtual DateTime GetMeetTime()
	{
		return GlobalVars.FromUnixTimestamp(_meetTime).ToLocalTime();
	}

	/// <summary>
	/// When the round opens, in local time, such as "03/07 14:05".
	/// </summary>
	public virtual string GetOpenTimeText()
	{
		return GlobalVars.FromUnixTimestamp(_openTime).ToLocalTime().ToString("MM/dd HH:mm");
	}
}
