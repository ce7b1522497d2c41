/*
 * Holds the state of one map level, which other code writes through the setters and reads back
 * through the getters. Apart from the unlock-effect setters, which also move the failed mark, each
 * setter writes one field. Path data sits in arrays with one value per path slot, sized by
 * N_LV_MAX_INTERVAL_AMOUNT. Mode data sits in arrays of ModeSlots entries, so every slot or mode
 * index must fall inside those bounds. Several mode checks read _intervalType and _intervalSpeed
 * at the mode's index, so a mode's pass mark and finish count live in the slot of the same number.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One level of the map: where it sits (area, stage, index), its type, the slots of its world
/// map path with each slot's state and count as the levels' sync sets them (a mode's slot is
/// cleared when the mode is passed), for each mode whether it is open and the stage reached, the
/// rewards and texts.
/// </summary>
[Serializable]
public class LevelMetaDataV2
{
    /// <summary>
    /// Length of each per-mode array; a mode index of 5 or more throws IndexOutOfRangeException.
    /// </summary>
    [NonSerialized]
    private static int ModeSlots = 5;

    protected int _lvMetaId;
    protected int _levelType;
    protected int _mapArea;
    protected int _lvStage;
    protected int _lvIndex;
    protected int _intervalAmount;
    protected int _nextLevelMetaId;

    // Slots of the path on the world map.
    protected int[] _worInfo;
    protected int[] _platformRate;
    protected int[] _moveTypeValue;
    protected int[] _moveTime;
    protected int[] _isStop;
    protected int[] _cost;
    protected int[] _isShaking;
    protected int[] _isPush;
    protected int[] _isMissing;
    protected int[] _extraCost;
    protected int[] _isCheck;
    protected int[] _intervalSpeed;
    protected int[] _intervalType;

    // By mode: open, stage reached and stage count, and the finish marks.
    protected bool[] _modeOpen;
    protected int[] _modeProgress;
    protected int[] _modeStageCount;
    protected int[] _finishPackets;

    protected bool _bossArrived;
    protected int _eventId;
    /// <summary>
    /// Written only by the unlock-effect setters and read by _IsNormalLevel.
    /// </summary>
    protected bool _failed;
    protected bool _haveFinishPacket;
    protected bool _communityCleared;
    protected bool _unlockPassEffect;
    protected bool _unlockFailEffect;
    /// <summary>
    /// DateTime.MinValue is never later than now, so a level with no unlock time is never closed by
    /// it.
    /// </summary>
    protected DateTime _nextUnlockStart = DateTime.MinValue;

    public LevelMetaDataV2(int lvMetaId, int levelType, int mapArea, int lvStage, int lvIndex, int intervalAmount, int nextLevelMetaId)
    {
        _lvMetaId = lvMetaId;
        _levelType = levelType;
        _mapArea = mapArea;
        _lvStage = lvStage;
        _lvIndex = lvIndex;
        _intervalAmount = intervalAmount;
        _nextLevelMetaId = nextLevelMetaId;
        // Slot arrays are sized to the longest path, not to intervalAmount, so a shorter level
        // leaves its tail slots at zero.
        int slots = MapGeneralLogicDataV2.N_LV_MAX_INTERVAL_AMOUNT;
        _worInfo = new int[slots];
        _platformRate = new int[slots];
        _moveTypeValue = new int[slots];
        _moveTime = new int[slots];
        _isStop = new int[slots];
        _cost = new int[slots];
        _isShaking = new int[slots];
        _isPush = new int[slots];
        _isMissing = new int[slots];
        _extraCost = new int[slots];
        _isCheck = new int[slots];
        _intervalSpeed = new int[slots];
        _intervalType = new int[slots];
        _modeOpen = new bool[ModeSlots];
        _modeProgress = new int[ModeSlots];
        _modeStageCount = new int[ModeSlots];
        _finishPackets = new int[ModeSlots];
        // A new level has only the normal mode open; other modes wait for SetModeOpen.
        _modeOpen[MapGeneralLogicDataV2.mLevelModeNormal] = true;
        // Stage counts grow with the mode: modes 0 to 4 get 3 to 7 stages.
        for (int mode = 0; mode < ModeSlots; mode++)
        {
            _modeStageCount[mode] = 3 + mode;
        }
    }

    /// <summary>
    /// Only the arrays and flags listed below are carried over. The chained constructor rebuilds
    /// the rest. Platform rate, movement, stop, shake, push, missing and check values start at
    /// zero. Stage counts come back as 3 plus the mode. The failed, community-cleared and
    /// unlock-effect flags start false.
    /// </summary>
    public LevelMetaDataV2(LevelMetaDataV2 previousData) : this(previousData._lvMetaId, previousData._levelType, previousData._mapArea, previousData._lvStage, previousData._lvIndex, previousData._intervalAmount, previousData._nextLevelMetaId)
    {
        Array.Copy(previousData._worInfo, _worInfo, _worInfo.Length);
        Array.Copy(previousData._cost, _cost, _cost.Length);
        Array.Copy(previousData._extraCost, _extraCost, _extraCost.Length);
        Array.Copy(previousData._intervalType, _intervalType, _intervalType.Length);
        Array.Copy(previousData._intervalSpeed, _intervalSpeed, _intervalSpeed.Length);
        Array.Copy(previousData._modeOpen, _modeOpen, ModeSlots);
        Array.Copy(previousData._modeProgress, _modeProgress, ModeSlots);
        Array.Copy(previousData._finishPackets, _finishPackets, ModeSlots);
        _bossArrived = previousData._bossArrived;
        _eventId = previousData._eventId;
        _haveFinishPacket = previousData._haveFinishPacket;
        _nextUnlockStart = previousData._nextUnlockStart;
    }

    // Where the level is.
    public virtual int GetLvMetaId() { return _lvMetaId; }
    public virtual int GetNextLevelMetaId() { return _nextLevelMetaId; }
    public virtual int GetLevelType() { return _levelType; }
    public virtual int GetLevelKind() { return _eventId; }
    public virtual int GetMapArea() { return _mapArea; }
    /// <summary>
    /// Stages at or past LV_STAGE_INSIDE_WORLD belong to the inside world, any lower stage to the
    /// current world.
    /// </summary>
    public virtual int getLevelWorldIndex() { return _lvStage >= MapGeneralLogicDataV2.LV_STAGE_INSIDE_WORLD ? MapGeneralLogicDataV2.CURRENT_INSIDE_WORLD_INDEX : MapGeneralLogicDataV2.CURRENT_WORLD_INDEX; }
    public virtual int GetLvStage() { return _lvStage; }
    public virtual int GetLvIndex() { return _lvIndex; }
    public virtual int GetIntervalAmount() { return _intervalAmount; }
    public virtual int GetMapType() { return _levelType == MapGeneralLogicDataV2.INT_LV_TYPE_COMMUNITY ? MapGeneralLogicDataV2.CommunityMap : MapGeneralLogicDataV2.PvEMap; }
    public virtual int GetExtraCondition() { return _levelType == MapGeneralLogicDataV2.izv ? MapGeneralLogicDataV2.EXTRA_CONDITION_INSIDEWORLD : 0; }
    /// <summary>
    /// One more stamina per ten stages by integer division: stage 9 costs 5, stage 23 costs 7.
    /// </summary>
    public virtual int GetStaminaCost() { return 5 + _lvStage / 10; }
    /// <summary>
    /// Indexes 9, 19, 29 and so on mark a line's mini game. The workshop kind needs a stage from
    /// LV_STAGE_SPECIAL up to, but not including, LV_STAGE_INSIDE_WORLD.
    /// </summary>
    public virtual bool IsWorkshopMiniGame() { return _lvStage >= MapGeneralLogicDataV2.LV_STAGE_SPECIAL && _lvStage < MapGeneralLogicDataV2.LV_STAGE_INSIDE_WORLD && _lvIndex % 10 == 9; }
    public virtual bool IsInsideWorldMiniGame() { return _lvStage >= MapGeneralLogicDataV2.LV_STAGE_INSIDE_WORLD && _lvIndex % 10 == 9; }
    public virtual bool IsInsidePage() { return _lvStage >= MapGeneralLogicDataV2.LV_STAGE_INSIDE_WORLD; }
    public virtual bool IsInsideInfinitePage() { return _levelType == MapGeneralLogicDataV2.izq && IsInsidePage(); }
    public virtual bool IsWatInLv(int slot) { return _worInfo[slot] == MapGeneralLogicDataV2.INT_WOR_TYPE_LEVEL; }
    public virtual int getCommunityLevelType(int slot) { return _intervalType[slot]; }
    public virtual void setClearCommunityLevel(bool cleared) { _communityCleared = cleared; }
    /// <summary>
    /// Cycles through three audio indexes by area: area 4 gives BgmIndex3 + 1.
    /// </summary>
    public virtual int getMyPoint(int slot) { return AudioData.BgmIndex3 + _mapArea % 3; }
    // A level of the main map keeps the first environment of the line.
    public virtual int GetStageParam(int key) { return 0; }

    // Texts, as the "TEXT<n>" tokens the text map reads: the name is text 40000 + id * 100, a
    // mode's title that plus 10 + mode and its description that plus 20 + mode.
    public virtual string GetData(int key) { return LocalizationGeneralLogicData.TextTokenPrefix + (40000 + _lvMetaId * 100 + (key == MapGeneralLogicDataV2.kDataKeyMapSN ? 0 : key)); }
    /// <summary>
    /// The name key maps to offset 0, so level 12's name is text 41200, while its mode 1 title goes
    /// through GetData(11) to 41211.
    /// </summary>
    public virtual string _GetLevelName() { return GetData(MapGeneralLogicDataV2.kDataKeyMapSN); }
    /// <summary>
    /// Turns the name token back into a text id and looks it up, so this returns the shown name
    /// rather than the token.
    /// </summary>
    public virtual string __n3da5c199770b6698291ece54() { return LocalizationGeneralLogicData.GetText(LocalizationGeneralLogicData.ParseTextId(_GetLevelName())); }
    public virtual string __ndf5a59a3fc11519aaa5e9566(int mode) { return GetData(10 + mode); }
    public virtual string __n7c2f2290b282a9630f38a244(int mode) { return GetData(20 + mode); }
    /// <summary>
    /// An event id of 3 gives "E3"; zero or a negative id gives an empty remark.
    /// </summary>
    public virtual string GetRemark() { return _eventId > 0 ? "E" + _eventId : string.Empty; }

    // Path slots of the world map.
    public virtual int getWorInfoType(int slot) { return _worInfo[slot]; }
    public virtual int getPlatformRateType(int slot) { return _platformRate[slot]; }
    public virtual int getMoveTypeValue(int slot) { return _moveTypeValue[slot]; }
    public virtual int getMoveTime(int slot) { return _moveTime[slot]; }
    public virtual int getStopIndicator(int slot) { return _isStop[slot]; }
    public virtual int GetCost(int slot) { return _cost[slot]; }
    public virtual int getShakeIndicator(int slot) { return _isShaking[slot]; }
    public virtual int getPushIndicator(int slot) { return _isPush[slot]; }
    public virtual int getBrokenIndicator(int slot) { return _isMissing[slot]; }
    public virtual int GetExtraCost(int slot) { return _extraCost[slot]; }
    public virtual int getCheckIndicator(int slot) { return _isCheck[slot]; }
    public virtual int GetIntervalType(int slot) { return _intervalType[slot]; }
    public virtual bool HasExtraWeight(int slot) { return _extraCost[slot] > 0; }
    public virtual void SetWorInfo(int slot, int value) { _worInfo[slot] = value; }
    public virtual void SetPlatformRate(int slot, int value) { _platformRate[slot] = value; }
    public virtual void SetMoveTypeValue(int slot, int value) { _moveTypeValue[slot] = value; }
    public virtual void SetMoveTime(int slot, int value) { _moveTime[slot] = value; }
    public virtual void SetIsStop(int slot, int value) { _isStop[slot] = value; }
    public virtual void SetCost(int slot, int value) { _cost[slot] = value; }
    public virtual void SetIsShaking(int slot, int value) { _isShaking[slot] = value; }
    public virtual void SetIsPush(int slot, int value) { _isPush[slot] = value; }
    public virtual void SetIsMissing(int slot, int value) { _isMissing[slot] = value; }
    public virtual void SetExtraCost(int slot, int value) { _extraCost[slot] = value; }
    public virtual void SetIsCheck(int slot, int value) { _isCheck[slot] = value; }
    public virtual void SetIntervalSpeed(int slot, int value) { _intervalSpeed[slot] = value; }
    public virtual void SetIntervalType(int slot, int value) { _intervalType[slot] = value; }
    public virtual void SetBossArrived(bool arrived) { _bossArrived = arrived; }
    public virtual void SetEventID(int eventId) { _eventId = eventId; }
    // The sync's progress of the level's normal mode (the endless tower's floor).
    public virtual void SetMaxSkillGauge(int progress) { _modeProgress[MapGeneralLogicDataV2.mLevelModeNormal] = progress; }

    // Modes.
    public virtual bool IsModeOpen(int mode) { return _modeOpen[mode]; }
    public virtual void SetModeOpen(int mode, bool open) { _modeOpen[mode] = open; }
    /// <summary>
    /// Passed means the slot of the same index holds INT_WOR_TYPE_CLEARED, so the mode must also be
    /// a valid slot index.
    /// </summary>
    public virtual bool IsModePassed(int mode) { return _intervalType[mode] == MapGeneralLogicDataV2.INT_WOR_TYPE_CLEARED; }
    /// <summary>
    /// True when the mode is passed and the finish count kept in _intervalSpeed at its index is
    /// above zero.
    /// </summary>
    public virtual bool CountCoreProperty(int mode) { return IsModePassed(mode) && _intervalSpeed[mode] > 0; }
    /// <summary>
    /// Gives izz once the mode is passed, whether or not it is still open; otherwise 1 if open and
    /// 0 if locked.
    /// </summary>
    public virtual int __n3ff9292ba5f21031dff50cc2(int mode) { return IsModePassed(mode) ? MapGeneralLogicDataV2.izz : (_modeOpen[mode] ? 1 : 0); }
    public virtual bool IsLocked(int mode) { return !_modeOpen[mode]; }
    /// <summary>
    /// Unlike IsLocked, this also holds while the next unlock time is still ahead of the local
    /// DateTime.Now.
    /// </summary>
    public virtual bool IsClosed(int mode) { return !_modeOpen[mode] || _nextUnlockStart > DateTime.Now; }
    public virtual bool IsCanPlay() { return _modeOpen[MapGeneralLogicDataV2.mLevelModeNormal] && !IsClosed(MapGeneralLogicDataV2.mLevelModeNormal); }
    /// <summary>
    /// A next level id of 0 means no level follows, so this holds only on the last level once the
    /// mode is passed.
    /// </summary>
    public virtual bool ThisIsTheLastDummyLevelForPlayer(int mode) { return _nextLevelMetaId == 0 && IsModePassed(mode); }
    public virtual bool IsWorldBossLevel(int key) { return _lvMetaId == MapGeneralLogicDataV2.WORLD_BOSS_LEVEL_ID; }
    public virtual bool IsAlreadyJoinedWorldBossLevel(int mode) { return IsWorldBossLevel(mode) && _intervalSpeed[mode] > 0; }
    public virtual int GetProgressValue(int mode) { return _modeProgress[mode]; }
    public virtual int _GetLevelNum(int key) { return _modeProgress[MapGeneralLogicDataV2.mLevelModeNormal]; }
    public virtual bool _IsNormalLevel(int key) { return !_failed; }
    public virtual int _GetTotalLevelCount(int key) { return _intervalAmount; }
    /// <summary>
    /// Half the stage count, rounded down: mode 0 gives 1, mode 2 gives 2, mode 4 gives 3.
    /// </summary>
    public virtual int GetDefaultValue(int mode) { return _modeStageCount[mode] / 2; }
    public virtual int __nf9535535516e208e35e9c0e7(int mode) { return _modeStageCount[mode]; }
    /// <summary>
    /// The difficulty steps up every five stages: mode 1 at stage 12 gives 1 + 1 + 2 = 4.
    /// </summary>
    public virtual int GetDifficulty(int mode) { return 1 + mode + _lvStage / 5; }
    /// <summary>
    /// Orders by index and then mode; values stay distinct only while the mode is below ModeCount.
    /// </summary>
    public virtual int GetLoadOrderByMode(int mode) { return _lvIndex * MapGeneralLogicDataV2.ModeCount + mode; }
    /// <summary>
    /// Stage 3 in mode 1 gives 1 + 6 + 10 = 17.
    /// </summary>
    public virtual int __nbd6e29718aa3b7dd0d1df56c(int mode) { return 1 + _lvStage * 2 + mode * 10; }
    /// <summary>
    /// Gives 0 once passed, else 1 plus the mode: mode 2 not yet passed gives 3.
    /// </summary>
    public virtual int __nd2b626dae0c97499d0cc2bdc(int mode) { return IsModePassed(mode) ? 0 : 1 + mode; }
    /// <summary>
    /// Gives two weapon numbers in 1..WeaponCount, picked from the level id and mode. The second
    /// follows the first and wraps from WeaponCount back to 1.
    /// </summary>
    public virtual List<int> __nee9040f65c341855e070ff43(int mode) { return new List<int>(new int[] { 1 + (_lvMetaId + mode) % WeaponGeneralLogicV2.WeaponCount, 1 + (_lvMetaId + mode + 1) % WeaponGeneralLogicV2.WeaponCount }); }
    public virtual int GetLevelFinishTimes(int mode) { return _intervalSpeed[mode]; }
    public virtual int GetMaxRemainTime(int mode) { return 3 + mode; }
    public virtual int GetLevelFinishPacket(int mode) { return _finishPackets[mode]; }
    public virtual int GetLevelFinishPacket() { return _finishPackets[MapGeneralLogicDataV2.mLevelModeNormal]; }
    public virtual bool HaveFinishPacket() { return _haveFinishPacket; }
    public virtual void SetHaveFinishPacket(bool value) { _haveFinishPacket = value; }
    /// <summary>
    /// True once the normal mode has been finished at least GetMaxRemainTime times, which is 3 plus
    /// its mode index.
    /// </summary>
    public virtual bool NeedShowReset() { return _intervalSpeed[MapGeneralLogicDataV2.mLevelModeNormal] >= GetMaxRemainTime(MapGeneralLogicDataV2.mLevelModeNormal); }

    // Times of an event level.
    public virtual DateTime GetNextUnlockStartDateTime() { return _nextUnlockStart; }
    /// <summary>
    /// Never negative: once the unlock time has passed, the span is zero.
    /// </summary>
    public virtual TimeSpan GetNextUnlockTimeSpan() { return _nextUnlockStart > DateTime.Now ? _nextUnlockStart - DateTime.Now : TimeSpan.Zero; }

    public virtual bool _GetUnlockPassEffect() { return _unlockPassEffect; }
    // The endless finish sets one of the two: the tower looks failed from a fail to the next pass.
    public virtual void _SetUnlockPassEffect(bool value) { _unlockPassEffect = value; _failed = _failed && !value; }
    public virtual bool _GetUnlockFailEffect() { return _unlockFailEffect; }
    /// <summary>
    /// True marks the level failed; false leaves _failed as it was, so only a later pass effect
    /// clears it.
    /// </summary>
    public virtual void _SetUnlockFailEffect(bool value) { _unlockFailEffect = value; _failed = _failed || value; }
}
