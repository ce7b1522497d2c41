/*
 * Keeps the loaded level table and the player's place on the map in static fields, and merges
 * server sync data into that table. InitializeStages must run first. It loads the data tables,
 * restores the three saved stage counters and builds mAryLevelMeta, which every other lookup
 * scans. ApplySyncFlags and ApplyCommunityLevels turn absolute level ids into ids relative to
 * their map area, find the matching entries, and update their interval types, speeds and boss
 * flags, hiding entries the response left out. The map mode set by the Use* methods picks which
 * saved counter GetCurrentStageNumber reports, and so which levels the getters return.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Debug = SuperDebug;

[System.Serializable]
public class MapGeneralLogicV2
{
    /// <summary>
    /// Indexed by position in MapGeneralLogicDataV2.mapMetaData. Slot 0 and slots with no source
    /// data stay null, so every loop skips nulls. ApplyCommunityLevels may replace an entry with a
    /// CommunityLevelMetaData built from it.
    /// </summary>
    [NonSerialized]
    private static LevelMetaDataV2[] mAryLevelMeta;
    /// <summary>
    /// The normal counter holds its stage number as is. The special and inside-world counters hold
    /// offsets from their stage bases; see the Set*Stage methods.
    /// </summary>
    [NonSerialized]
    private static int mnInStageNormal;
    [NonSerialized]
    private static int mnInStageSpecial;
    [NonSerialized]
    private static int mnInStageInsideWorld;
    /// <summary>
    /// Maps a level id to a stage index. It is filled by LoadStageIndexMap and is null until then.
    /// </summary>
    [NonSerialized]
    private static Dictionary<int, int> _icon_indexing;
    /// <summary>
    /// One of the N_MAPTYPE_* values. InitializeStages resets it to the normal world.
    /// </summary>
    [NonSerialized]
    private static int mnMapType;
    [NonSerialized]
    public static int SelectedMap;
    /// <summary>
    /// Number of leading names in aStageKeyName that ResetStageKeys deletes.
    /// </summary>
    [NonSerialized]
    private static int N_STAGETYPE_AMOUNT = 2;
    /// <summary>
    /// Key names in the order normal, special, inside-world. InitializeStages and the Set*Stage
    /// methods use the same literals directly.
    /// </summary>
    [NonSerialized]
    private static string[] aStageKeyName = new[]{
        "InNormalStage",
        "InSpecialStage",
        "InInsideWorldStage"
    };
    /// <summary>
    /// Compared with GetLevelKind in GetLevelCost to decide whether the cost is halved.
    /// </summary>
    [NonSerialized]
    public static int HalfCostLevelKind = 1;
    [NonSerialized]
    public static int SecondLevelKind = 2;
    [NonSerialized]
    public static int ThirdLevelKind = 3;

    public static void InitializeStages()
    {
        // Loads the data first because createMapStage reads mapMetaData.
        MapGeneralLogicDataV2.LoadData();

        // A missing counter defaults to 1. On a fresh store this makes the special stage number
        // LV_STAGE_SPECIAL + 1 and the inside-world number LV_STAGE_INSIDE_WORLD.
        if (!GameDataStore.GetInstance().HasKey("InNormalStage"))
            GameDataStore.GetInstance().SetInt("InNormalStage", 1);
        mnInStageNormal = GameDataStore.GetInstance().GetInt("InNormalStage");
        if (!GameDataStore.GetInstance().HasKey("InSpecialStage"))
            GameDataStore.GetInstance().SetInt("InSpecialStage", 1);
        mnInStageSpecial = GameDataStore.GetInstance().GetInt("InSpecialStage");
        if (!GameDataStore.GetInstance().HasKey("InInsideWorldStage"))
            GameDataStore.GetInstance().SetInt("InInsideWorldStage", 1);
        mnInStageInsideWorld = GameDataStore.GetInstance().GetInt("InInsideWorldStage");

        // Every start begins in normal mode, whatever mode was last used.
        mnMapType = MapGeneralLogicDataV2.N_MAPTYPE_NORMAL_WORLD;

        // Saves so that any defaults written above are persisted.
        SaveProgress();

        mAryLevelMeta = createMapStage();
    }

    public static void SaveProgress()
    {
        GameDataStore.GetInstance().Save();
    }

    /// <summary>
    /// Deletes the stored counters named by the first N_STAGETYPE_AMOUNT entries. The in-memory
    /// counters keep their values until InitializeStages reads the store again, and it then writes
    /// 1 for each deleted key.
    /// </summary>
    public static void ResetStageKeys()
    {
        for (int i = 0; i < N_STAGETYPE_AMOUNT; i++)
            GameDataStore.GetInstance().DeleteKey(aStageKeyName[i]);

        SaveProgress();
    }

    /// <summary>
    /// Builds a fresh table one slot longer than N_MAX_LEVEL_AMOUNT, so index i lines up with
    /// mapMetaData[i] and index 0 is never filled. Static values are copied from the data. Interval
    /// speed, boss flag, skill gauge and event id start at zero or false; the sync methods set them
    /// later.
    /// </summary>
    private static LevelMetaDataV2[] createMapStage()
    {
        LevelMetaDataV2[] tmp = new LevelMetaDataV2[MapGeneralLogicDataV2.N_MAX_LEVEL_AMOUNT+1];
        for (int i = 1; i < tmp.Length; i++) {
            // A null source entry leaves the slot null.
            if (MapGeneralLogicDataV2.mapMetaData[i] != null) {
                tmp [i] = new LevelMetaDataV2(
                    MapGeneralLogicDataV2.mapMetaData[i].GetLvMetaId(),
                    MapGeneralLogicDataV2.mapMetaData[i].GetLevelType(),
                    MapGeneralLogicDataV2.mapMetaData[i].GetMapArea(),
                    MapGeneralLogicDataV2.mapMetaData[i].GetLvStage(),
                    MapGeneralLogicDataV2.mapMetaData[i].GetLvIndex(),
                    MapGeneralLogicDataV2.mapMetaData[i].GetIntervalAmount(),
                    MapGeneralLogicDataV2.mapMetaData[i].GetNextLevelMetaId()
                );
                for (int j = 0; j < MapGeneralLogicDataV2.N_LV_MAX_INTERVAL_AMOUNT; j++) {
                    tmp [i].SetWorInfo (j, MapGeneralLogicDataV2.mapMetaData[i].getWorInfoType (j));
                    tmp [i].SetPlatformRate (j, MapGeneralLogicDataV2.mapMetaData[i].getPlatformRateType (j));
                    tmp [i].SetMoveTypeValue (j, MapGeneralLogicDataV2.mapMetaData[i].getMoveTypeValue (j));
                    tmp [i].SetMoveTime (j, MapGeneralLogicDataV2.mapMetaData[i].getMoveTime (j));
                    tmp [i].SetIsStop(j, MapGeneralLogicDataV2.mapMetaData[i].getStopIndicator(j));
                    tmp [i].SetCost (j, MapGeneralLogicDataV2.mapMetaData[i].GetCost (j));
                    tmp [i].SetIsShaking(j, MapGeneralLogicDataV2.mapMetaData[i].getShakeIndicator(j));
                    tmp [i].SetIsPush(j, MapGeneralLogicDataV2.mapMetaData[i].getPushIndicator(j));
                    tmp [i].SetIsMissing (j, MapGeneralLogicDataV2.mapMetaData[i].getBrokenIndicator (j));
                    tmp [i].SetExtraCost (j, MapGeneralLogicDataV2.mapMetaData[i].GetExtraCost (j));
                    tmp [i].SetIsCheck (j, MapGeneralLogicDataV2.mapMetaData[i].getCheckIndicator (j));
                    // Speed is not in the static data; _adjustLevelMetaInfo fills it in from sync.
                    tmp [i].SetIntervalSpeed(j, 0);
                }

                tmp [i].SetBossArrived (false);
                tmp [i].SetMaxSkillGauge (0);
                tmp [i].SetEventID (0);
            }
        }
        return tmp;
    }

    /// <summary>
    /// flag is a bit mask that picks which parts of the table the arrays update. The arrays are
    /// parallel: index i of each describes the same level, and each must be at least as long as
    /// aryLevelId.
    /// </summary>
    public static void ApplySyncFlags(int flag
                                      , short[] aryLevelId
                                      , byte[] aryBossIndicator
                                      , byte[] arySpeedPerLv
                                      , byte[] aryProceedPercent
                                      , int[] aryEventId
    )
    {
        // Turns each absolute id into an area index and an id relative to that area's base, and
        // writes the relative id back into the caller's aryLevelId. Example: an id equal to its
        // area's base plus 7 becomes 7. The area index is kept and later used as the interval
        // slot.
        int[] aryBgmIntAreaIndex = new int[aryLevelId.Length];
        for (int i = 0; i < aryLevelId.Length; i++) {
            aryBgmIntAreaIndex [i] = MapGeneralLogicDataV2.getMapAreaIndexByLevelID (aryLevelId [i]);
            aryLevelId [i] = (short)(aryLevelId [i] - MapGeneralLogicDataV2.LEVEL_ID_BASE_VALUE [aryBgmIntAreaIndex [i]]);
        }

        // A zero mask updates every listed level and returns at once, so the undecided-interval
        // pass at the end does not run.
        if (flag == 0)
        {
            _adjustAllLevelMeta(aryLevelId
                , aryBgmIntAreaIndex
                , aryBossIndicator
                , arySpeedPerLv
                , aryProceedPercent
                , aryEventId);

            return;
        }

        // Bit 1 updates listed levels below the special stage.
        if ((flag & 1) != 0)
            _adjustNormalLevelMeta(aryLevelId
                , aryBgmIntAreaIndex
                , aryBossIndicator
                , arySpeedPerLv
                , aryProceedPercent
                , aryEventId);

        // Each stage bit updates the listed levels of that stage and hides every other level of
        // that stage.
        if ((flag & 2) != 0)
            _adjustLevelMetaByStage(MapGeneralLogicDataV2.LV_STAGE_SYNC_2
                , aryLevelId
                , aryBgmIntAreaIndex
                , aryBossIndicator
                , arySpeedPerLv
                , aryProceedPercent
                , aryEventId);

        if ((flag & 4) != 0)
            _adjustLevelMetaByStage(MapGeneralLogicDataV2.LV_STAGE_SYNC_4
                , aryLevelId
                , aryBgmIntAreaIndex
                , aryBossIndicator
                , arySpeedPerLv
                , aryProceedPercent
                , aryEventId);

        if ((flag & 8) != 0)
            _adjustLevelMetaByStage(MapGeneralLogicDataV2.LV_STAGE_SYNC_8
                , aryLevelId
                , aryBgmIntAreaIndex
                , aryBossIndicator
                , arySpeedPerLv
                , aryProceedPercent
                , aryEventId);

        if ((flag & 16) != 0)
            _adjustLevelMetaByStage(MapGeneralLogicDataV2.LV_STAGE_SYNC_16
                , aryLevelId
                , aryBgmIntAreaIndex
                , aryBossIndicator
                , arySpeedPerLv
                , aryProceedPercent
                , aryEventId);

        if ((flag & 32) != 0)
            _adjustLevelMetaByStage(MapGeneralLogicDataV2.LV_STAGE_SYNC_32
                , aryLevelId
                , aryBgmIntAreaIndex
                , aryBossIndicator
                , arySpeedPerLv
                , aryProceedPercent
                , aryEventId);

        if ((flag & 128) != 0)
            _adjustLevelMetaByStage(MapGeneralLogicDataV2.LV_STAGE_SYNC_128
                , aryLevelId
                , aryBgmIntAreaIndex
                , aryBossIndicator
                , arySpeedPerLv
                , aryProceedPercent
                , aryEventId);

        // Bit 256 updates only the workshop and inside-world mini games.
        if ((flag & 256) != 0)
            _adjustLevelMeta(aryLevelId
                , aryBgmIntAreaIndex
                , aryBossIndicator
                , arySpeedPerLv
                , aryProceedPercent
                , aryEventId);

        // Any interval still undecided after the sync gets a default. It becomes hidden for
        // special-or-later stages other than workshop mini games, and boss-only otherwise.
        for (int i = 1; i < mAryLevelMeta.Length; i++) {
            if (mAryLevelMeta[i] == null)
                continue;

            for (int j = 0; j < MapGeneralLogicDataV2.N_LV_MAX_INTERVAL_AMOUNT; j++) {
                if (mAryLevelMeta[i].GetIntervalType(j) != MapGeneralLogicDataV2.INT_WOR_TYPE_UNDECIDED)
                    continue;

                int nType = (mAryLevelMeta[i].GetLvStage() >= MapGeneralLogicDataV2.LV_STAGE_SPECIAL && !mAryLevelMeta[i].IsWorkshopMiniGame())
                    ? MapGeneralLogicDataV2.INT_WOR_TYPE_HIDDEN
                    : MapGeneralLogicDataV2.INT_WOR_TYPE_ENEMY_ONLY_BOSS;
                mAryLevelMeta[i].SetIntervalType(j, nType);
            }
        }
    }

    /// <summary>
    /// Applies sync only to listed levels that are workshop or inside-world mini games. Other
    /// matches and unknown ids are skipped.
    /// </summary>
    private static void _adjustLevelMeta (
        short[] aryLevelId, int[] aryBgmIntAreaIndex
        , byte[] aryBossIndicator
        , byte[] arySpeedPerLv
        , byte[] aryProceedPercent
        , int[] aryEventId)
    {
        for (int i = 0; i < aryLevelId.Length; i++) {
            LevelMetaDataV2 lvMetaInfo = FindLevelById(aryLevelId[i]);
            if (lvMetaInfo != null) {
                if (!lvMetaInfo.IsWorkshopMiniGame() && !lvMetaInfo.IsInsideWorldMiniGame()) {
                    continue;
                }
                Debug.Log(20, "### Sync Level :" + aryLevelId[i] + " Stage :" + lvMetaInfo.GetLvStage());
                _adjustLevelMetaInfo(lvMetaInfo
                    , aryBgmIntAreaIndex[i]
                    , aryBossIndicator[i]
                    , arySpeedPerLv[i]
                    , aryProceedPercent[i]
                    , aryEventId[i]);
            }
        }
    }

    /// <summary>
    /// Applies sync to listed levels whose stage is below LV_STAGE_SPECIAL.
    /// </summary>
    private static void _adjustNormalLevelMeta (
        short[] aryLevelId, int[] aryBgmIntAreaIndex
        , byte[] aryBossIndicator
        , byte[] arySpeedPerLv
        , byte[] aryProceedPercent
        , int[] aryEventId)
    {
        for (int i = 0; i < aryLevelId.Length; i++) {
            LevelMetaDataV2 lvMetaInfo = FindLevelById(aryLevelId[i]);
            if (lvMetaInfo != null) {
                if (lvMetaInfo.GetLvStage() < MapGeneralLogicDataV2.LV_STAGE_SPECIAL)
                    _adjustLevelMetaInfo(lvMetaInfo
                        , aryBgmIntAreaIndex[i]
                        , aryBossIndicator[i]
                        , arySpeedPerLv[i]
                        , aryProceedPercent[i]
                        , aryEventId[i]);
            }
        }
    }

    /// <summary>
    /// Updates listed levels whose stage equals jLv. It then sets every interval of each unlisted
    /// level in that stage to hidden, so levels missing from the response drop out of
    /// GetCurrentLevels.
    /// </summary>
    private static void _adjustLevelMetaByStage (int jLv, short[] aryLevelId, int[] aryBgmIntAreaIndex
            , byte[] aryBossIndicator
            , byte[] arySpeedPerLv
            , byte[] aryProceedPercent
            , int[] aryEventId)
    {
        Dictionary<short, bool> check = new Dictionary<short, bool>();
        for (int i = 0; i < aryLevelId.Length; i++)
        {
            LevelMetaDataV2 lvMetaInfo = FindLevelById(aryLevelId[i]);

            if (lvMetaInfo != null && lvMetaInfo.GetLvStage() == jLv)
            {
                _adjustLevelMetaInfo(lvMetaInfo
                    , aryBgmIntAreaIndex[i]
                    , aryBossIndicator[i]
                    , arySpeedPerLv[i]
                    , aryProceedPercent[i]
                    , aryEventId[i]);

                // Dictionary.Add throws if the same level is matched twice, so a level id may
                // appear at most once in the arrays.
                check.Add((short)lvMetaInfo.GetLvMetaId(), true);
            }
        }

        // This scan starts at index 0, which is null in a table built by createMapStage and is
        // skipped.
        LevelMetaDataV2[] levelMetaInfoAry = mAryLevelMeta;
        for (int i = 0; i < levelMetaInfoAry.Length; i++) {
            if (levelMetaInfoAry[i] == null)
                continue;

            if (levelMetaInfoAry[i].GetLvStage() != jLv)
                continue;

            if (check.ContainsKey((short)levelMetaInfoAry[i].GetLvMetaId()))
                continue;

            for (int j = 0; j < MapGeneralLogicDataV2.N_LV_MAX_INTERVAL_AMOUNT; j++)
                levelMetaInfoAry[i].SetIntervalType(j, MapGeneralLogicDataV2.INT_WOR_TYPE_HIDDEN);
        }
    }

    /// <summary>
    /// Updates every listed level without filtering. Ids with no entry pass null, which
    /// _adjustLevelMetaInfo ignores.
    /// </summary>
    private static void _adjustAllLevelMeta (short[] hAryLvMeta, int[] aryBgmIntAreaIndex, byte[] aryBossIndicator, byte[] arySpeedPerLv, byte[] aryProceedPercent, int[] aryEventId)
    {
        for (int i = 0; i < hAryLvMeta.Length; i++) {
            LevelMetaDataV2 lvMetaInfo = FindLevelById (hAryLvMeta [i]);
            _adjustLevelMetaInfo (
                lvMetaInfo
                , aryBgmIntAreaIndex [i], aryBossIndicator [i], arySpeedPerLv [i], aryProceedPercent [i], aryEventId [i]);
        }
    }

    /// <summary>
    /// jIdx is the area index from the id conversion and also serves as the interval slot. Only the
    /// normal slot changes the boss, clear, skill gauge and event values; every slot gets the new
    /// type and speed at the end. The checks read the interval type before it is overwritten, so
    /// they compare the stored type with the incoming indicator.
    /// </summary>
    private static void _adjustLevelMetaInfo (LevelMetaDataV2 lvMetaInfo, int jIdx, byte ibyBossIndicator, byte ibySpeed, byte ibyProceedPercent, int iEventId)
    {
        if (lvMetaInfo == null)
            return;

        if (jIdx == MapGeneralLogicDataV2.IDX_NORMAL_LEVEL) {
            if (lvMetaInfo.GetLvStage() < MapGeneralLogicDataV2.LV_STAGE_SPECIAL) {
                // Below the special stage, a boss-only interval receiving the level-type indicator
                // marks the boss as arrived.
                if (lvMetaInfo.GetIntervalType (jIdx) == MapGeneralLogicDataV2.INT_WOR_TYPE_ENEMY_ONLY_BOSS &&
                    ibyBossIndicator == MapGeneralLogicDataV2.INT_WOR_TYPE_LEVEL) {
                    lvMetaInfo.SetBossArrived (true);
                }
            } else if(lvMetaInfo.GetLevelType() == MapGeneralLogicDataV2.INT_LV_TYPE_COMMUNITY) {
                // Community levels compare getCommunityLevelType with the incoming speed. A larger
                // speed marks the boss arrived; a zero speed against a positive value marks the
                // level cleared.
                if(lvMetaInfo.getCommunityLevelType(jIdx) < ibySpeed) {
                    lvMetaInfo.SetBossArrived(true);
                } else if (lvMetaInfo.getCommunityLevelType(jIdx) > 0 && ibySpeed == 0) {
                    lvMetaInfo.setClearCommunityLevel(true);
                }
            } else if (lvMetaInfo.IsWorkshopMiniGame()) {
                if (lvMetaInfo.GetIntervalType (jIdx) == MapGeneralLogicDataV2.INT_WOR_TYPE_ENEMY_ONLY_BOSS &&
                    ibyBossIndicator == MapGeneralLogicDataV2.INT_WOR_TYPE_LEVEL)
                {
                    lvMetaInfo.SetBossArrived (true);
                }
            } else if (lvMetaInfo.IsInsideWorldMiniGame())  {
                if(lvMetaInfo.getCommunityLevelType(jIdx) < ibySpeed) {
                    lvMetaInfo.SetBossArrived(true);
                } else if (lvMetaInfo.getCommunityLevelType(jIdx) > 0 && ibySpeed == 0) {
                    lvMetaInfo.setClearCommunityLevel(true);
                }
            } else if (lvMetaInfo.GetLvStage() >= MapGeneralLogicDataV2.LV_STAGE_SPECIAL) {
                // Other special-or-later levels mark the boss as arrived for any of the five
                // listed pairs of stored type and incoming indicator.
                int nType = lvMetaInfo.GetIntervalType (jIdx);
                if ((nType == MapGeneralLogicDataV2.INT_WOR_TYPE_LEVEL && ibyBossIndicator == MapGeneralLogicDataV2.INT_WOR_TYPE_CLEARED)
                    || (nType == MapGeneralLogicDataV2.INT_WOR_TYPE_ENEMY_ONLY_BOSS && ibyBossIndicator == MapGeneralLogicDataV2.INT_WOR_TYPE_CLEARED)
                    || (nType == MapGeneralLogicDataV2.INT_WOR_TYPE_ENEMY_ONLY_BOSS && ibyBossIndicator == MapGeneralLogicDataV2.INT_WOR_TYPE_LEVEL)
                    || (nType == MapGeneralLogicDataV2.INT_WOR_TYPE_HIDDEN && ibyBossIndicator == MapGeneralLogicDataV2.INT_WOR_TYPE_LEVEL)
                    || (nType == MapGeneralLogicDataV2.INT_WOR_TYPE_HIDDEN && ibyBossIndicator == MapGeneralLogicDataV2.INT_WOR_TYPE_CLEARED)) {
                    lvMetaInfo.SetBossArrived (true);
                }
            }
            // The skill gauge takes the progress-percent byte.
            lvMetaInfo.SetMaxSkillGauge(ibyProceedPercent);
            lvMetaInfo.SetEventID(iEventId);
            
        }
        lvMetaInfo.SetIntervalType (jIdx, ibyBossIndicator);
        lvMetaInfo.SetIntervalSpeed (jIdx, ibySpeed);
    }

    /// <summary>
    /// Applies a community-level response. Each absolute id becomes an area index and a relative
    /// id, written back into levels. Every table entry with that id becomes a
    /// CommunityLevelMetaData, reused if it already is one, and is updated. balls, start and
    /// event_id are parallel to levels.
    /// </summary>
    public static void ApplyCommunityLevels (
            byte area, byte stage
        , int no, int open_level
        , short[] levels, byte[] balls, short[] start, int[] event_id)
    {
        Dictionary<short, bool> check = new Dictionary<short, bool>();
        int[] changed_level = new int[levels.Length];
        for (int i = 0; i < levels.Length; i++) {
            changed_level [i] = MapGeneralLogicDataV2.getMapAreaIndexByLevelID (levels [i]);
            levels [i] = (short)(levels [i] - MapGeneralLogicDataV2.LEVEL_ID_BASE_VALUE [changed_level [i]]);
            for (int j = 0; j < mAryLevelMeta.Length; j++) {
                if (mAryLevelMeta [j] == null) continue;
                if (levels [i] == mAryLevelMeta [j].GetLvMetaId ()) {
                    // The replacement is stored back into the table, so later lookups see the
                    // community type.
                    CommunityLevelMetaData tmp = mAryLevelMeta [j] as CommunityLevelMetaData ?? new CommunityLevelMetaData (mAryLevelMeta [j]);
                    adjustOpenSubLevel (tmp, changed_level [i], open_level, balls [i], start [i], event_id [i]);
                    mAryLevelMeta [j] = tmp;
                    // Add throws on a repeated id, whether it comes from repeated entries in
                    // levels or from two table entries sharing an id.
                    check.Add ((short)tmp.GetLvMetaId (), true);
                }
            }
        }
        // For the boss-stage area, every interval of each boss-stage level absent from the
        // response is hidden.
        if (area == GetCommunityLevelReadPacket.AREA_BOSS_STAGE) {
            foreach (LevelMetaDataV2 levelMetaInfo in mAryLevelMeta) {
                if (levelMetaInfo == null) continue;
                if (levelMetaInfo.GetLvStage () != MapGeneralLogicDataV2.LV_STAGE_BOSS) continue;
                if (check.ContainsKey ((short)levelMetaInfo.GetLvMetaId ())) continue;
                for (int i = 0; i < MapGeneralLogicDataV2.N_LV_MAX_INTERVAL_AMOUNT; i++) {
                    levelMetaInfo.SetIntervalType (i, MapGeneralLogicDataV2.INT_WOR_TYPE_HIDDEN);
                }
            }
        }
    }

    /// <summary>
    /// Only the normal slot updates state. The boss flag is raised when the stored state moves from
    /// default to a non-default value, which is why GetState is read before SetState. Every slot's
    /// interval type becomes the ball speed computed from balls.
    /// </summary>
    private static void adjustOpenSubLevel (CommunityLevelMetaData tmp, int jIdx, int open_level, byte balls, short start, int event_id)
    {
        if (tmp == null) return;
        if (jIdx == MapGeneralLogicDataV2.IDX_NORMAL_LEVEL) {
            if (tmp.GetState () == GetCommunityLevelReadPacket.STATE_DEFAULT && balls != GetCommunityLevelReadPacket.STATE_DEFAULT) {
                tmp.SetBossArrived (true);
            }
            tmp.SetEventID (open_level);
            tmp.SetState (balls);
            tmp.SetProgress (start);
            tmp.SetResetTime (event_id);
        }
        int nBallSpeed = MapGeneralLogicDataV2.calcBallSpeed (balls);
        tmp.SetIntervalType (jIdx, nBallSpeed);
    }

    /// <summary>
    /// Rebuilds the level-to-stage-index map from two parallel lists; a repeated id keeps its last
    /// value. stageIndexes must have at least as many items as levelIds.
    /// </summary>
    public static void LoadStageIndexMap (List<short> levelIds, List<short> stageIndexes)
    {
        if (_icon_indexing == null)
            _icon_indexing = new Dictionary<int, int> ();
        else
            _icon_indexing.Clear ();

        int key, value;
        for (int i = 0; i < levelIds.Count; i++) {
            key = levelIds [i];
            value = stageIndexes [i];
            if (_icon_indexing.ContainsKey (key)) {
                _icon_indexing [key] = value;
            }
            else {
                _icon_indexing.Add (key, value);
            }
        }
    }

    /// <summary>
    /// Returns 0 for an unmapped id, or when no map has been loaded yet.
    /// </summary>
    public static int GetStageIndex (int levelId)
    {
        int index = 0;
        if (_icon_indexing != null && _icon_indexing.ContainsKey (levelId))
            index = _icon_indexing [levelId];
        return index;
    }

#region static getter
    /// <summary>
    /// Linear scan that returns the first entry with the given relative id, or null if none
    /// matches. It throws if called before InitializeStages, because mAryLevelMeta is null then.
    /// </summary>
    public static LevelMetaDataV2 FindLevelById (short shLevelId)
    {
        int i = 0;
        for (int len = mAryLevelMeta.Length; i < len; i++)
        {
            if (mAryLevelMeta [i] == null) continue;
            if (shLevelId == mAryLevelMeta [i].GetLvMetaId ()) return mAryLevelMeta [i];
        }
        return null;
    }

    /// <summary>
    /// Lists the levels of the stage picked by the current mode and skips those whose normal
    /// interval is hidden. The list is empty if the table has not been built.
    /// </summary>
    public static List<LevelMetaDataV2> GetCurrentLevels ()
    {
        int nLevelMetaPage = GetCurrentStageNumber ();

        List<LevelMetaDataV2> tmpLevelMetaInfo = new List<LevelMetaDataV2> ();

        if (mAryLevelMeta != null) {
            for (int i = 1; i < mAryLevelMeta.Length; i++) {
                if (mAryLevelMeta [i] != null) {
                    if (mAryLevelMeta [i].GetLvStage () == nLevelMetaPage) {
                        if (mAryLevelMeta [i].GetIntervalType (MapGeneralLogicDataV2.IDX_NORMAL_LEVEL) == MapGeneralLogicDataV2.INT_WOR_TYPE_HIDDEN)
                            continue;
                        tmpLevelMetaInfo.Add (mAryLevelMeta [i]);
                    }
                }
            }
        }
        return tmpLevelMetaInfo;
    }

    /// <summary>
    /// Same filter as GetCurrentLevels, further limited to levels that IsWatInLv accepts for the
    /// current world line.
    /// </summary>
    public static List<LevelMetaDataV2> GetInsideWorldLevels ()
    {
        int nLevelMetaPage = GetCurrentStageNumber ();

        List<LevelMetaDataV2> tmpLevelMetaInfo = new List<LevelMetaDataV2> ();

        if (mAryLevelMeta != null) {
            for (int i = 1; i < mAryLevelMeta.Length; i++) {
                if (mAryLevelMeta [i] != null) {
                    if (mAryLevelMeta [i].GetLvStage () == nLevelMetaPage) {
                        if (mAryLevelMeta [i].IsWatInLv (InsideWorldGeneralLogic.GetWorldLine ())) {
                            if (mAryLevelMeta [i].GetIntervalType (MapGeneralLogicDataV2.IDX_NORMAL_LEVEL) == MapGeneralLogicDataV2.INT_WOR_TYPE_HIDDEN)
                                continue;
                            tmpLevelMetaInfo.Add (mAryLevelMeta [i]);
                        }
                    }
                }
            }
        }
        return tmpLevelMetaInfo;
    }

    /// <summary>
    /// Returns the live table rather than a copy, so a caller's changes affect every lookup.
    /// </summary>
    public static LevelMetaDataV2[] GetAllLevels () => mAryLevelMeta;

    /// <summary>
    /// Any map type other than normal or special falls through to the inside-world number.
    /// </summary>
    public static int GetCurrentStageNumber () => 
        mnMapType != MapGeneralLogicDataV2.N_MAPTYPE_NORMAL_WORLD ?
            (mnMapType != MapGeneralLogicDataV2.N_MAPTYPE_SPECIAL_WORLD ? GetInsideWorldStageNumber () : GetSpecialStageNumber ()) :
            GetNormalStageIndex ();

    public static int GetNormalStageIndex () => mnInStageNormal;

    /// <summary>
    /// Example: with the default counter 1, this returns LV_STAGE_SPECIAL + 1.
    /// </summary>
    public static int GetSpecialStageNumber () => mnInStageSpecial + MapGeneralLogicDataV2.LV_STAGE_SPECIAL;

    /// <summary>
    /// A counter of 1 maps to LV_STAGE_INSIDE_WORLD itself.
    /// </summary>
    public static int GetInsideWorldStageNumber () => mnInStageInsideWorld + MapGeneralLogicDataV2.LV_STAGE_INSIDE_WORLD - 1;

    /// <summary>
    /// Stores the value directly and saves at once.
    /// </summary>
    public static void SetNormalStage(int _value)
    {
        mnInStageNormal = _value;
        GameDataStore.GetInstance().SetInt("InNormalStage", mnInStageNormal);
        SaveProgress();
    }

    /// <summary>
    /// Takes an absolute stage number and stores its offset from LV_STAGE_SPECIAL, the inverse of
    /// GetSpecialStageNumber.
    /// </summary>
    public static void SetSpecialStage(int _value)
    {
        mnInStageSpecial = _value - MapGeneralLogicDataV2.LV_STAGE_SPECIAL;
        GameDataStore.GetInstance().SetInt("InSpecialStage", mnInStageSpecial);
        SaveProgress();
    }

    /// <summary>
    /// Inverse of GetInsideWorldStageNumber: LV_STAGE_INSIDE_WORLD is stored as 1.
    /// </summary>
    public static void SetInsideWorldStage(int _value)
    {
        mnInStageInsideWorld = _value - MapGeneralLogicDataV2.LV_STAGE_INSIDE_WORLD + 1;
        GameDataStore.GetInstance().SetInt("InInsideWorldStage", mnInStageInsideWorld);
        SaveProgress();
    }

    public static bool IsNormalMode()
    {
        return mnMapType == MapGeneralLogicDataV2.N_MAPTYPE_NORMAL_WORLD;
    }

    public static bool IsSpecialMode()
    {
        return mnMapType == MapGeneralLogicDataV2.N_MAPTYPE_SPECIAL_WORLD;
    }

    public static bool IsInsideWorldMode()
    {
        return mnMapType == MapGeneralLogicDataV2.N_MAPTYPE_INSIDE_WORLD;
    }

    public static void UseNormalMode()
    {
        mnMapType = MapGeneralLogicDataV2.N_MAPTYPE_NORMAL_WORLD;
    }

    public static void UseSpecialMode()
    {
        mnMapType = MapGeneralLogicDataV2.N_MAPTYPE_SPECIAL_WORLD;
    }

    public static void UseInsideWorldMode()
    {
        mnMapType = MapGeneralLogicDataV2.N_MAPTYPE_INSIDE_WORLD;
    }

    /// <summary>
    /// arrayStageNum is an index into the table, not a level id. A null or out-of-range slot
    /// throws.
    /// </summary>
    public static bool IsLevelFlagSet(int arrayStageNum, int _page)
    {
        return mAryLevelMeta[arrayStageNum].IsModePassed(_page);
    }
    public static bool IsLevelStatusSet(int arrayStageNum, int _page)
    {
        return mAryLevelMeta[arrayStageNum].IsModePassed(_page);
    }

    /// <summary>
    /// Returns the highest relative id among cleared levels below the special stage, or 0 when none
    /// is cleared.
    /// </summary>
    public static int GetHighestClearedId()
    {
        int nHighestId = 0;
        for (int i = 1; i < mAryLevelMeta.Length; i++)
        {
            LevelMetaDataV2 lvmeta = mAryLevelMeta[i];
            if (lvmeta == null || lvmeta.GetLvStage() >= MapGeneralLogicDataV2.LV_STAGE_SPECIAL) continue;
            if (lvmeta.IsModePassed(MapGeneralLogicDataV2.IDX_NORMAL_LEVEL) && lvmeta.GetLvMetaId() > nHighestId)
                nHighestId = lvmeta.GetLvMetaId();
        }
        return nHighestId;
    }

    /// <summary>
    /// Example: a cost of 5 on a half-cost level gives ceil(2.5) = 3; on any other kind it stays 5.
    /// </summary>
    public static int GetLevelCost(LevelMetaDataV2 lvMetaInfo, int jIdx)
    {
        int nCost = lvMetaInfo.GetCost(jIdx);
        return calcCostRate(nCost, lvMetaInfo.GetLevelKind() == HalfCostLevelKind);
    }

    private static int calcCostRate(int nCost, bool is_half)
    {
        float fCost = nCost;
        float fRate;
        if (is_half)
        {
            fRate = 0.5f;
        }
        else
        {
            fRate = 1;
        }

        return Mathf.CeilToInt(fCost * fRate);
    }

    /// <summary>
    /// Levels with extra weight add cost times a weight chosen by their stage index. Indexes past
    /// the end of WORKSHOP_NET_WEIGHT_BY_END_POINT use its last entry. Example: extra cost 10, cost
    /// 4 and weight 3 give 22.
    /// </summary>
    public static int GetLevelExtraCost(LevelMetaDataV2 lvMetaInfo, int jIdx)
    {
        int nExtraCost = lvMetaInfo.GetExtraCost(jIdx);
        if(lvMetaInfo.HasExtraWeight(jIdx)) {
            int i_stage_index = GetStageIndex(lvMetaInfo.GetLvMetaId());
            int i_last_weight = MapGeneralLogicDataV2.WORKSHOP_NET_WEIGHT_BY_END_POINT[MapGeneralLogicDataV2.WORKSHOP_NET_WEIGHT_BY_END_POINT.Length - 1];

            int i_weight = (i_stage_index >= MapGeneralLogicDataV2.WORKSHOP_NET_WEIGHT_BY_END_POINT.Length) ? i_last_weight : MapGeneralLogicDataV2.WORKSHOP_NET_WEIGHT_BY_END_POINT[i_stage_index];

            int i_cost = lvMetaInfo.GetCost(jIdx);
         
            nExtraCost += (i_cost * i_weight);
        }

        return nExtraCost;
    }

    /// <summary>
    /// Inside-world mode is checked first, then special; any other mode returns to the normal map.
    /// </summary>
    public static int GetReturnMapPage ()
    {
        return !IsInsideWorldMode () ?
            (!IsSpecialMode () ? MonoMapPageManager.FROM_TOP_TO_NORMAL_MAP : MonoMapPageManager.FROM_TOP_TO_SPECIAL_MAP) :
            MonoMapPageManager.FROM_TOP_TO_INSIDE_WORLD_MAP;
    }

    /// <summary>
    /// An unknown level id yields AudioData.BgmIndex3 instead of a per-level value.
    /// </summary>
    public static int GetLevelValue (int levelId, int index)
    {
        LevelMetaDataV2 metaInfo = FindLevelById ((short)levelId);
        return metaInfo == null ? AudioData.BgmIndex3 : metaInfo.getMyPoint (index);
    }
    #endregion
}
