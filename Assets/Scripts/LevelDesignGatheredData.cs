using System;

/// <summary>
/// What a level design records while the level runs: the seconds played, the hard level and the
/// level type it was built with.
/// </summary>
[Serializable]
public class LevelDesignGatheredData
{
    public int levelTime;

    public int hardLevel;

    public int levelType;
}
