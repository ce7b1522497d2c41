using System;

/// <summary>
/// A numbered level of the world map: its file is found from the level and sub level, and its
/// hard level adds the chosen difficulty.
/// </summary>
[Serializable]
public class LevelDesignSuperV3A : LevelDesignV3A
{
    protected int _levelNumber;

    protected int _subLevel;

    protected int _difficulty;

    public LevelDesignSuperV3A(int level, int subLevel, int difficulty, int dynamicHardLevel) : base(dynamicHardLevel)
    {
        _levelNumber = level;
        _subLevel = subLevel;
        _difficulty = difficulty;
        _levelLeftLock = true;
        LoadLevelFile(GetLevelFilePath(level, subLevel));
    }

    // Level 7, sub level 2 yields "Level10007_2".
    protected virtual string GetLevelFilePath(int level, int subLevel)
    {
        return "Data/Levels/Level" + level.ToString("10000") + "_" + subLevel;
    }

    public override int GetHardLevel()
    {
        return base.GetHardLevel() + _difficulty;
    }
}
