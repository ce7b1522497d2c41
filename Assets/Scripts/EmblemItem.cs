using System;

/// <summary>
/// An emblem the player owns, and whether it is still new to them.
/// </summary>
[Serializable]
public class EmblemItem
{
	private int _emblemId;

	private bool _toBeSeen;

	public EmblemItem(int emblemId)
	{
		_emblemId = emblemId;
		_toBeSeen = false;
	}

	public virtual int GetEmblemID()
	{
		return _emblemId;
	}

	/// <summary>
	/// True until the player has looked at the emblem.
	/// </summary>
	public virtual bool ToBeSeen()
	{
		return _toBeSeen;
	}

	public virtual void SetToBeSeen(bool toBeSeen)
	{
		_toBeSeen = toBeSeen;
	}

	/// <summary>
	/// The title the emblem gives, as shown to a player of the given VIP level; empty for no title.
	/// </summary>
	public virtual string GetModelGameObj(int vipLevel)
	{
		return EmblemGeneralLogicData.GetEmblemName(_emblemId, vipLevel);
	}
}
