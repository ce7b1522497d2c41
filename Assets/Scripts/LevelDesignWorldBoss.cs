using System;

/// <summary>
/// The world boss fight: one boss in a closed room, fought until the time limit; the damage
/// dealt to the boss is added up and reported with the time spent.
/// </summary>
[Serializable]
public class LevelDesignWorldBoss : BaseLevelDesignExt
{
    private int _levelId;

    private int _difficulty;

    private int _bossId;

    public LevelDesignWorldBoss(int levelId, int difficulty)
    {
        _levelId = levelId;
        _difficulty = difficulty;
        _sceneSuiteID = MapGeneralLogicDataV2.GetSceneSuiteID(levelId, 0);
        _levelRightX = _cameraRightX = 1200;
        _destinationX = 999000;
        _levelLeftLock = false;
        _localPlayerBornX = 100;
        _localPlayerBornZ = (GetLevelLowerZ() + GetLevelUpperZ()) / 2;
        _barrierLeftX = 0;
        _barrierRightX = _levelRightX;
    }

    public override void InitializeLevel()
    {
        base.InitializeLevel();
        _bossId = SpawnNpc(NPCData.Npc370Id, _levelRightX - 300, _localPlayerBornZ, null, null);
    }

    public override void UpdateLevel()
    {
        base.UpdateLevel();
        if (gatheredData.levelTime >= GetTimeLimit())
        {
            MonoBasicLevel.levelManager.EndLevel(true);
        }
    }

    public override int GetHardLevel()
    {
        return _difficulty;
    }

    public override int GetTimeLimit()
    {
        return 180;
    }

    // Seconds fought.
    public virtual int __nb510c64b17df277c0c58beaf()
    {
        return gatheredData.levelTime;
    }

    // Damage dealt to the boss.
    public virtual int __n32c8b6fae276699df71a4033()
    {
        return (int)_designValue;
    }
}
