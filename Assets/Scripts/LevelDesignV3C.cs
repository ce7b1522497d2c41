/*
 * Level design that loads each level's data file from a path built from the level number.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public partial class LevelDesignV3C : LevelDesignSuperV3A
{
	public LevelDesignV3C(int level, int subLevel) : base(level, subLevel, 0, 0)
	{
	}

	protected override string GetLevelFilePath(int level, int subLevel)
	{
		// The format prints a literal 2 before four zero-padded digits: level 7 gives
		// "Data/Levels/Level20007".
		return RuntimeServices.op_Addition("Data/Levels/Level", level.ToString("20000"));
	}
}
