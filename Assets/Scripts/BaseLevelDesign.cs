using System;
using System.Collections.Generic;

/// <summary>
/// Base of every level design: the bounds, the born point and the scene of a level, the timings
/// of the level states and the reward factors, with the hooks that LevelManagerV2 runs when the
/// level starts, on each frame and when it ends.
/// </summary>
[Serializable]
public class BaseLevelDesign
{
    // Seconds of each level state, by the state ids of LevelManagerV2 (start, running, waiting,
    // frozen, player down, finished, cutscene, stunned, PvP ready, suspended, timed).
    [NonSerialized]
    private static float[] DefaultStateDurations = new float[] { 3f, 1f, 2f, 1.5f, 3f, 3f, 2.5f, 1.2f, 5f, 0.5f, 10f };

    protected int _sceneSuiteID;

    protected int _levelLowerZ = 320;

    protected int _levelUpperZ = 820;

    protected int _levelLeftX = -400;

    protected int _levelRightX = 2000;

    protected int _cameraRightX = 2000;

    protected int _destinationX = 2001;

    protected bool _levelLeftLock;

    protected int _localPlayerBornX = -200;

    protected int _localPlayerBornZ = 500;

    // Survival barriers stand outside these x bounds; -1 means the level has none.
    protected int _barrierLeftX = -1;

    protected int _barrierRightX = -1;

    protected bool _interactive;

    protected float _designValue;

    protected float _levelTimer;

    protected bool _levelEnded;

    public LevelDesignGatheredData gatheredData;

    public BaseLevelDesign()
    {
        _sceneSuiteID = SceneData.DefaultSuite;
        gatheredData = new LevelDesignGatheredData();
    }

    public virtual void InitializeLevel()
    {
        _levelTimer = 0;
        gatheredData.levelTime = 0;
        gatheredData.hardLevel = GetHardLevel();
        gatheredData.levelType = GetLevelTypeId();
        // The main line's story told before this level plays as it starts, unless already passed;
        // once read, the level runs.
        for (int i = 1; i < StoryGeneralLogicData.StoryItems.Length; i++)
        {
            if (StoryGeneralLogicData.StoryItems[i] != null && StoryGeneralLogicData.StoryItems[i]._unlockType == StoryGeneralLogicData.StoryKindOne && StoryGeneralLogicData.StoryItems[i]._unlockLevelIDs.Contains(LevelGeneralLogicV2.GetLevelId()))
            {
                StoryGeneralLogic.TryPlayStoryInLevel(i, LevelGeneralLogicV2.GetLevelId());
                break;
            }
        }
    }

    public virtual void UpdateLevel()
    {
        if (!_levelEnded)
        {
            _levelTimer = _levelTimer + UnityEngine.Time.deltaTime;
            gatheredData.levelTime = (int)_levelTimer;
        }
    }

    // Runs once when the level ends, win or lose: the time of the level stops counting here.
    public virtual void __n0cbe2530826620a35c083d1e()
    {
        _levelEnded = true;
    }

    // A story shown inside the level has been read: the level runs on if it is this level's.
    public virtual void __nef6cbd2161eaea7943ce8693(int levelId)
    {
        if (levelId == LevelGeneralLogicV2.GetLevelId())
        {
            MonoBasicLevel.levelManager.SetRunningState();
        }
    }

    public virtual int GetLevelLowerZ()
    {
        return _levelLowerZ;
    }

    public virtual int GetLevelUpperZ()
    {
        return _levelUpperZ;
    }

    public virtual int __nf2a8f1265933826335a2594c()
    {
        return _levelLeftX;
    }

    public virtual int GetLevelLength()
    {
        return _levelRightX;
    }

    public virtual int __n0809816b19008b1bb002bf1b()
    {
        return _cameraRightX;
    }

    public virtual bool __nea46a36dd6711d4b9757a4a3()
    {
        return _levelLeftLock;
    }

    public virtual int __n70b8a1eedb165e0b9517ce29()
    {
        return _sceneSuiteID;
    }

    public virtual int __nac9e61d54eb6967e212c06aa()
    {
        return SceneData.GetMusicId(_sceneSuiteID);
    }

    public virtual float[] __n817a8eb3e78d86de4f46ae08()
    {
        return (float[])DefaultStateDurations.Clone();
    }

    public virtual int __na55d69c8253f3bee6326d2ea()
    {
        return _barrierLeftX;
    }

    public virtual int __nb733dd90414d2265835f29ce()
    {
        return _barrierRightX;
    }

    public virtual int __nc1d6126f82e0c9693fa673c4()
    {
        return _localPlayerBornX;
    }

    public virtual int __nc2af9027bdd4ca217729bb92()
    {
        return _localPlayerBornZ;
    }

    public virtual bool __nc34a0b4e6f1297c63e046fcd()
    {
        return _interactive;
    }

    public virtual void __n312933454ca7c806aef843c2(float value)
    {
        _designValue = _designValue + value;
    }

    public virtual int GetHardLevel()
    {
        return LevelGeneralLogicV2.GetLevelVariant();
    }

    public virtual int GetNpcLevel()
    {
        return GetHardLevel();
    }

    public virtual int GetMaxWaves()
    {
        return 5;
    }

    public virtual int GetMinWaves()
    {
        return 1;
    }

    public virtual int GetTimeLimit()
    {
        return 300;
    }

    public virtual int GetNpcCap()
    {
        return 30;
    }

    public virtual int GetLevelCapacity()
    {
        return 60;
    }

    public virtual int GetMapType()
    {
        return MapGeneralLogicDataV2.PvEMap;
    }

    public virtual int GetLevelTypeId()
    {
        return LevelGeneralLogicV2.GetLevelType();
    }

    public virtual int GetRewardIndex()
    {
        return LevelGeneralLogicV2.GetProgress();
    }

    public virtual int GetNextLevelId()
    {
        return LevelGeneralLogicV2.GetLevelId() + 1;
    }

    public virtual int GetNextLevelType()
    {
        return LevelGeneralLogicV2.GetLevelType();
    }

    // The EXP of the kills is multiplied by this; a win adds the default count on top.
    public virtual float GetDefaultMultiplier()
    {
        return 1f;
    }

    public virtual int GetDefaultCount()
    {
        return 20 + GetHardLevel() * 5;
    }

    // The coins picked up are multiplied by this on a win, and the coin bonus is added.
    public virtual float __nfdd13a0e89ad611dd149566d()
    {
        return 1f;
    }

    public virtual int __n76003d0023ae381a7c0a88a2()
    {
        return 50 + GetHardLevel() * 10;
    }

    // The lowest HP ratio the player keeps in this level; no floor unless a design sets one.
    public virtual float GetMinHpRatio()
    {
        return 0f;
    }

    public virtual void ApplyLevelSetting(int rightLimitX)
    {
        MonoBasicLevel.levelManager.GetMainCamera().SetRightLimit(rightLimitX);
    }

    public virtual void InitLevelState()
    {
        _designValue = 0;
        _levelEnded = false;
        _levelTimer = 0;
    }

    public virtual BaseNPC GetNpc(int npcId)
    {
        return MonoBasicLevel.levelManager.GetNpcManager().FindNPCById(npcId);
    }

    public virtual UnityEngine.Vector3 GetLocalPlayerPosition()
    {
        return MonoBasicLevel.levelManager.GetPlayer().GetPosition();
    }
}
