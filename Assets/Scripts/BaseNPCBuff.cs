using UnityEngine;

[System.Serializable]
public class BaseNPCBuff : BaseBuff {

	/// <summary>
	/// Timed buff tied to one NPC, which subclasses reach through _npc.
	/// </summary>
	public BaseNPCBuff(float inTimeLeft,BaseNPC inNPC,int typeID):base(inTimeLeft,typeID)
	{
		_npc = inNPC;
	}
protected BaseNPC _npc ;

	/// <summary>
	/// A buff marked this way keeps its first duration: putting it on again does not restart it.
	/// </summary>
	protected bool _neverRefreshTime;

	public virtual void setNeverRefreshTime(bool neverRefresh)
	{
		_neverRefreshTime = neverRefresh;
	}
}
