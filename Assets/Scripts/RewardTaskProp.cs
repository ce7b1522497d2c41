/*
 * Holds a level ID and a mod value for a reward task, each wrapped in a SafeInt and read back as
 * plain ints.
 */
using System;

[Serializable]
public class RewardTaskProp
{
	private SafeInt _levelID;

	private SafeInt _mod;

	public RewardTaskProp(int levelID, int mod)
	{
		_levelID = new SafeInt(levelID);
		_mod = new SafeInt(mod);
	}

	public virtual int GetLevelId()
	{
		return _levelID.value;
	}

	public virtual int GetMod()
	{
		return _mod.value;
	}
}
