/*
 * Tracks one level's results in two layers. Static parallel lists get one entry per kill through
 * AddRecord and are read back as arrays; they are shared by every instance and exist only after a
 * constructor has run. Instance fields hold assistant uses, kill counts, EXP, soft coins and a
 * community boss HP rate, each read and written through its holder's value. The constructor also
 * resets the equipment drop budget and drop rate.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class LevelScorer
{

    #region 关卡得分相关

    // 本关卡击杀的怪物 类型ID
    [NonSerialized]
    static SafeList<int> killedMonsterTypeList;

    // 本关卡击杀的怪物 唯一ID
    [NonSerialized]
    static SafeList<int> killedMonsterUniqueIDList;

    // 本关卡击杀的怪物 怪物难度
    [NonSerialized]
    static SafeList<int> killedMonsterDifficultList;

    // 本关卡击杀的怪物 怪物的装备类型
    [NonSerialized]
    static SafeList<int> killedMonsterEquipTypeList;

    // 本关卡击杀的怪物 怪物的装备取得的方式
    [NonSerialized]
    static List<bool> killedMonsterEquipGetTypeList;

    // 剩余可掉落的装备数量
    [NonSerialized]
    static int lessEquipCount;

    /// <summary>
    /// Rises by DETA_PRESENT_EQUIP_RATE after each granted drop and is reset only by the
    /// constructor, so drops grow more likely as a level goes on.
    /// </summary>
    [NonSerialized]
    static float lastPresentEquipRate; //上次掉落的几率
    #endregion

    [NonSerialized]
    private static float DEFAULT_PRESENT_EQUIP_RATE = 0.5f; //默认掉落几率

    [NonSerialized]
    private static float DETA_PRESENT_EQUIP_RATE = 0.2f; //掉落差值


    /// <summary>
    /// Empties the five kill lists but leaves lessEquipCount and lastPresentEquipRate unchanged;
    /// calling it before any constructor throws because the lists are still null.
    /// </summary>
    public static void ClearRecords()
    {
        killedMonsterTypeList.Clear();
        killedMonsterUniqueIDList.Clear();
        killedMonsterDifficultList.Clear();
        killedMonsterEquipGetTypeList.Clear();
        killedMonsterEquipTypeList.Clear();
    }
    /// <summary>
    /// Appends exactly one entry to each of the five lists, so index i in every getter's array
    /// describes the same kill. For the three equipment kinds a non-positive equipSaveType may
    /// become 1 through a random drop; any other kind stores 0.
    /// </summary>
    public static void AddRecord(int monsterType, int monsterUniqueID, int monsterDifficulty,
                                           int equipSaveType)
    {
        killedMonsterTypeList.Add(monsterType);
        killedMonsterUniqueIDList.Add(monsterUniqueID);
        killedMonsterDifficultList.Add(monsterDifficulty);

        if (monsterType == EquipmentGeneralLogicData.WeaponKindId || monsterType == EquipmentGeneralLogicData.PossiveKindId
            || monsterType == EquipmentGeneralLogicData.CostumeKindId)
        {
            if (equipSaveType > 0)
            {
                killedMonsterEquipTypeList.Add(equipSaveType);
            }
            else
            {
                // Worked example: the rate starts at 0.5, so the first draw succeeds about half
                // the time; after drops it becomes 0.7, 0.9 and then 1.1, which Random.value (0 to
                // 1) always passes while lessEquipCount stays above zero.
                if (lessEquipCount > 0 && UnityEngine.Random.value < lastPresentEquipRate)
                {
                    equipSaveType = 1;
                    lessEquipCount--;
                    lastPresentEquipRate += DETA_PRESENT_EQUIP_RATE;
                }
                killedMonsterEquipTypeList.Add(equipSaveType);
            }
        }
        else
        {
            killedMonsterEquipTypeList.Add(0);
        }
        // The flag records whether this unique ID was already in the acquired set at the moment of
        // the kill.
        HashSet<int> returnValue = EquipmentGeneralLogic.GetAcquiredIds();
        killedMonsterEquipGetTypeList.Add(returnValue.Contains(monsterUniqueID));
    }

    public static int[] GetTypeIds()
    {
        return killedMonsterTypeList.ToArray();
    }

    public static int[] GetUnitIds()
    {
        return killedMonsterUniqueIDList.ToArray();
    }

    /// <summary>
    /// Returns the per-kill difficulty values, in kill order.
    /// </summary>
    public static int[] GetSlotIds()
    {
        return killedMonsterDifficultList.ToArray();
    }

    /// <summary>
    /// Returns the per-kill equipment type values stored by AddRecord, in kill order.
    /// </summary>
    public static int[] GetKillCounts()
    {
        return killedMonsterEquipTypeList.ToArray();
    }

    public static bool[] GetSpecialFlags()
    {
        return killedMonsterEquipGetTypeList.ToArray();
    }

    /// <summary>
    /// Replaces all static kill lists, so creating a second scorer discards the first one's
    /// records; lessE sets how many equipment drops AddRecord may still grant.
    /// </summary>
    public LevelScorer(int lessE)
    {
        // 关卡得分 s对象初始化
        killedMonsterTypeList = new SafeList<int>();
        killedMonsterUniqueIDList = new SafeList<int>();
        killedMonsterDifficultList = new SafeList<int>();
        killedMonsterEquipTypeList = new SafeList<int>();
        killedMonsterEquipGetTypeList = new List<bool>();
        lastPresentEquipRate = DEFAULT_PRESENT_EQUIP_RATE;

        lessEquipCount = lessE;
        _assistantTimes = 0;
        _localKilledNum = new SafeInt(0, 0);
        _remoteKilledNum = 0;
        _fistKilledNum = new SafeInt(0, 0);
        _gainedEXP = new SafeFloat(0, 0);
        _gainedSoftCoinNum = new SafeFloat(0, 0);
        _communityLevelBossHPRate = new SafeFloat(0, 0);
    }

    #region 关卡计算用 数据
    // 助战使用次数
    private int _assistantTimes;

    // 本关卡杀死的本地玩家数量
    private SafeInt _localKilledNum;

    // 本关卡杀死的远程玩家数量
    private int _remoteKilledNum;

    // 本关卡杀死的怪物数量
    private SafeInt _fistKilledNum;

    // 本关卡内获得的经验值
    private SafeFloat _gainedEXP;

    // 本关卡内获得的银币数量
    private SafeFloat _gainedSoftCoinNum;

    // community关卡Boss损血比例
    private SafeFloat _communityLevelBossHPRate;
    #endregion

    #region 方法

    // 添加 助战使用
    public virtual void AddAssistantTimes(int time)
    {
        this._assistantTimes = this._assistantTimes + time;
    }

    // 获得 助战使用
    public virtual int GetAssistantTimes()
    {
        return this._assistantTimes;
    }    

    // 设置 获得的经验值与软货币值
    public virtual void SetGainedRewards(int expValue, int softCoinValue)
    {
        // The copied values are overwritten before use, so the call replaces the stored EXP and
        // coins rather than adding to them.
        float local_3 = this._gainedEXP.value;
        float local_4 = this._gainedSoftCoinNum.value;
        local_3 = (float)expValue;
        local_4 = (float)softCoinValue;
        this._gainedEXP.value = local_3;
        this._gainedSoftCoinNum.value = local_4;
    }

    // 增加 助战系统加成的玩家击杀数量, 增加 玩家击杀数量
    public virtual void AddLocalKill(int scoreValue, bool isLocalPlayer)
    {
        // Adds scoreValue to EXP and one kill; both values of isLocalPlayer lead to the same
        // increment.
        int local_8 = this._localKilledNum.value;
        float local_12 = this._gainedEXP.value;
        local_12 += scoreValue;
        if (isLocalPlayer)
        {
            local_8++;
        }
        else
        {
            local_8++;
        }
        this._localKilledNum.value = local_8;
        this._gainedEXP.value = local_12;
    }

    // An NPC swept off the screen when the NPCs are refreshed counts as a kill without EXP;
    // one swept off outside the view does not count.
    public virtual void CalculateStarCount(UnityEngine.Vector3 position)
    {
        if (MonoBasicLevel.levelManager.GetMainCamera().IsInsideScreen(position))
        {
            AddLocalKill(0, true);
        }
    }

    // 添加 触碰克星而死亡的玩家数量
    public virtual void IncrementFistKills()
    {
        this._fistKilledNum.value = this._fistKilledNum.value + 1;
    }

    // 增加 当前玩家获得的银币
    public virtual void AddSoftCoins(float value, bool needAction)
    {
        float local_8 = this._gainedSoftCoinNum.value;
        if (LevelGeneralLogicV2.IsEventOfTypeB())
        {
            // Doubling happens before the needAction check: value 5 in a type B event adds 10, but
            // only when needAction is true; otherwise nothing is added.
            value *= 2;
        }
        if (needAction)
        {
            local_8 += value;
        }
        this._gainedSoftCoinNum.value = local_8;
    }

    // 获得 本关卡杀死的本地玩家数量
    public virtual int GetLocalKilledNum()
    {
        return this._localKilledNum.value;
    }

    // 获得 本关卡杀死的远程玩家数量
    public virtual int GetRemoteKilledNum()
    {
        return this._remoteKilledNum;
    }

    // 获得 获得的经验值
    public virtual float GetGainedEXP()
    {
        return this._gainedEXP.value;
    }

    // 获得 获得的银币数量
    public virtual float GetGainedSoftCoinNum()
    {
        return this._gainedSoftCoinNum.value;
    }

    // 获得 本关卡杀死的怪物数量
    public virtual int GetFistKilledNum()
    {
        return this._fistKilledNum.value;
    }

    // 简单显示出 个数加成的得分值
    public virtual void LogScore()
    {
        // Adds EXP and then coins to the kill count, truncating after each step: 3 kills, 10.7 EXP
        // and 5.5 coins give 13 and then 18.
        int local_13 = this._localKilledNum.value;
        local_13 = (int)(local_13 + this._gainedEXP.value);
        local_13 = (int)(local_13 + this._gainedSoftCoinNum.value);
        SuperDebug.Log(0, RuntimeServices.op_Addition(string.Empty, local_13));
    }

    // scale3: 本关卡击杀玩家数量
    public virtual int GetTotalKilledNum()
    {
        // Sums both kill counters, e.g. 4 local and 2 remote give 6.
        return this._localKilledNum.value + this._remoteKilledNum;
    }

    // 设置 community过程的Boss损血比例
    public virtual void SetCommunityLevelBossHPRate(float rate)
    {
        this._communityLevelBossHPRate.value = rate;
    }

    // 获得 community过程的Boss损血比例
    public virtual float GetCommunityLevelBossHPRate()
    {
        return this._communityLevelBossHPRate.value;
    }
    #endregion

}
