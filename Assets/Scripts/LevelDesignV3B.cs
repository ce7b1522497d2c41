using System;

/// <summary>
/// A chase level: the ground already passed stays locked behind the camera, and the wheeled and
/// bomb cars keep after the player at any distance.
/// </summary>
[Serializable]
public class LevelDesignV3B : LevelDesignV3A
{
    public LevelDesignV3B(string path, int dynamicHardLevel) : base(path, dynamicHardLevel)
    {
        _levelLeftLock = true;
    }
}
