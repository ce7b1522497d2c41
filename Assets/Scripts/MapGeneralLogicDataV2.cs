using System;
using UnityEngine;

/// <summary>
/// The map of levels: the level types, modes, stages and map kinds, the level table read from
/// Data/Map/LevelMeta, the icons of the map buttons and the challenge level tables.
/// </summary>
[Serializable]
public class MapGeneralLogicDataV2
{
    // Level types.
    [NonSerialized] public static int izh = 1;
    [NonSerialized] public static int TYPE_NORMAL_STAGE = izh;
    [NonSerialized] public static int izp = 2;
    [NonSerialized] public static int izq = 3;
    [NonSerialized] public static int RND_LEVEL_ENDLESS = izq;
    [NonSerialized] public static int izs = 4;
    [NonSerialized] public static int INT_LV_TYPE_COMMUNITY = izs;
    [NonSerialized] public static int izt = 5;
    [NonSerialized] public static int TYPE_WORLD_BOSS_STAGE = izt;
    [NonSerialized] public static int WorldBossMapType = izt;
    [NonSerialized] public static int izu = 6;
    [NonSerialized] public static int LevelTypeChallenge = izu;
    [NonSerialized] public static int ChallengeMapType = izu;
    [NonSerialized] public static int izv = 7;
    [NonSerialized] public static int TYPE_INSIDECHALLENGE = 8;
    [NonSerialized] public static int TYPE_INSIDECHALLENGE_V2 = 9;
    [NonSerialized] public static int TYPE_NORMAL_TUTORIAL = 10;
    [NonSerialized] public static int TYPE_BATTLE_HORIZONTALGRID_STAGE = 11;
    [NonSerialized] public static int LEVEL_TYPE_PVP = TYPE_BATTLE_HORIZONTALGRID_STAGE;
    [NonSerialized] public static int PVP_LEVEL_BASE_ID = TYPE_BATTLE_HORIZONTALGRID_STAGE;
    [NonSerialized] public static int LevelTypeTest = 12;
    [NonSerialized] public static int LEVEL_TYPE_ORIGINAL_BOX_OPENED = 20;

    // Map kinds.
    [NonSerialized] public static int PvEMap = 1;
    [NonSerialized] public static int CommunityMap = 2;
    [NonSerialized] public static int BingoMap = 3;
    [NonSerialized] public static int N_MAPTYPE_NORMAL_WORLD = 1;
    [NonSerialized] public static int N_MAPTYPE_SPECIAL_WORLD = 2;
    [NonSerialized] public static int N_MAPTYPE_INSIDE_WORLD = 3;
    [NonSerialized] public static int CURRENT_WORLD_INDEX = 0;
    [NonSerialized] public static int CURRENT_INSIDE_WORLD_INDEX = 1;

    // Level modes; the level ids of a mode are offset by its LevelIdOffsets entry.
    [NonSerialized] public static int jbp = 0;
    [NonSerialized] public static int mLevelModeNormal = jbp;
    [NonSerialized] public static int jbq = 1;
    [NonSerialized] public static int SecondMode = jbq;
    [NonSerialized] public static int mLevelModeHard = jbq;
    [NonSerialized] public static int jbr = 2;
    [NonSerialized] public static int ThirdMode = jbr;
    [NonSerialized] public static int mLevelModeHoll = jbr;
    [NonSerialized] public static int jbo = 3;
    [NonSerialized] public static int ModeCount = jbo;
    [NonSerialized] public static int mLevelModeNumber = jbo;
    [NonSerialized] public static int SpecialLevelMode = 3;
    [NonSerialized] public static int InsideWorld = 4;
    [NonSerialized] public static int[] LevelIdOffsets = new int[] { 0, 1000, 2000, 3000, 4000 };

    // State of a mode of a level, and what a slot of the world map holds.
    [NonSerialized] public static int izz = 2;
    [NonSerialized] public static int INT_WOR_TYPE_UNDECIDED = 0;
    [NonSerialized] public static int INT_WOR_TYPE_LEVEL = 1;
    [NonSerialized] public static int INT_WOR_TYPE_CLEARED = 2;
    [NonSerialized] public static int INT_WOR_TYPE_HIDDEN = 3;
    [NonSerialized] public static int INT_WOR_TYPE_ENEMY_ONLY_BOSS = 4;

    // Stages of the map.
    [NonSerialized] public static int LV_STAGE_SYNC_2 = 2;
    [NonSerialized] public static int LV_STAGE_SYNC_4 = 4;
    [NonSerialized] public static int LV_STAGE_SYNC_8 = 8;
    [NonSerialized] public static int LV_STAGE_SYNC_16 = 16;
    [NonSerialized] public static int LV_STAGE_SYNC_32 = 32;
    [NonSerialized] public static int LV_STAGE_SYNC_128 = 128;
    [NonSerialized] public static int LV_STAGE_BOSS = 99;
    [NonSerialized] public static int LV_STAGE_SPECIAL = 100;
    [NonSerialized] public static int LV_STAGE_INSIDE_WORLD = 200;
    [NonSerialized] public static int jag = 12;
    [NonSerialized] public static int jah = 100;
    [NonSerialized] public static int jaj = 3;
    [NonSerialized] public static int jao = 9;
    [NonSerialized] public static int jaq = 4;
    [NonSerialized] public static int jar = 8;
    [NonSerialized] public static int FirstGuideStageLimit = 2;
    [NonSerialized] public static int SecondGuideStage = 2;
    [NonSerialized] public static int ThirdGuideStage = 3;
    [NonSerialized] public static int FourthGuideStage = 4;
    [NonSerialized] public static int FifthGuideStage = 5;
    [NonSerialized] public static int STEGE_MAP_BEGIN_ID = 1;
    [NonSerialized] public static int STEGE_MAP_END_ID = 12;
    [NonSerialized] public static int InitialInsideStageId = 201;
    [NonSerialized] public static int COMMUNITY_STAGE_ID = 80;
    [NonSerialized] public static int mBossLevelStart = 30;
    [NonSerialized] public static int mBossLevelNormalActiveTime = 31;
    [NonSerialized] public static int mBossLevelCommunity = 32;

    // Levels.
    [NonSerialized] public static int FIRST_LEVEL_ID = 1;
    [NonSerialized] public static int N_MAX_LEVEL_AMOUNT = 999;
    [NonSerialized] public static int N_LV_MAX_INTERVAL_AMOUNT = 8;
    [NonSerialized] public static int COMMUNITY_WAR_LEVEL_ID = 800;
    [NonSerialized] public static int WORLD_BOSS_LEVEL_ID = 900;
    [NonSerialized] public static int FailedLevelIndex = 0;
    [NonSerialized] public static int IDX_NORMAL_LEVEL = 0;
    [NonSerialized] public static int BRIEF_LEVEL_PREFIX_INT = 50000;
    [NonSerialized] public static int SPAWN_IGNORE_TOUCH = 0;
    [NonSerialized] public static int MINIGAME_THRESHOLD_MAP = 3;
    [NonSerialized] public static int EXTRA_CONDITION_INSIDEWORLD = 2;
    [NonSerialized] public static int DIFF_MODE_STAMINA_NEEDED = 6;
    [NonSerialized] public static int ChallengeReviveLimit = 3;
    [NonSerialized] public static int INFINITE_STEP_INIT_VALUE = 1;
    [NonSerialized] public static double kWarnEventEndRemainingThreshold = 3600;
    [NonSerialized] public static double mNextDayLimitation = 86400;

    // Keys of the values a level meta keeps.
    [NonSerialized] public static int LEVEL_ID = 0;
    [NonSerialized] public static int kDataKeyMapSN = 1;
    [NonSerialized] public static int EnvironmentParamId = 2;
    [NonSerialized] public static int _GCId = 3;

    // Maps: the first level id of each, the level id base of each area, and the infinite levels
    // that border the next map.
    [NonSerialized] public static int[] MapFirstLevelIds = new int[] { 0, 0, 0, 0 };
    [NonSerialized] public static int[] LEVEL_ID_BASE_VALUE = new int[] { 0, 100, 200, 300 };
    [NonSerialized] public static int[] _MapLevelBoundary = new int[] { 20, 40, 60 };
    [NonSerialized] public static int[] _MapNeighborIndex = new int[] { 1, 2, 3, 3 };
    [NonSerialized] public static int[] WORKSHOP_NET_WEIGHT_BY_END_POINT = new int[] { 1, 2, 3, 5 };

    // Icons of the map buttons: an atlas of IconColumns x IconRows cells of IconSize pixels.
    [NonSerialized] private static int IconColumns = 8;
    [NonSerialized] private static int IconSize = 64;

    // The level table, by level id; LevelMetas is looked up by index within the map.
    [NonSerialized] public static LevelMetaDataV2[] mapMetaData = new LevelMetaDataV2[N_MAX_LEVEL_AMOUNT + 1];
    [NonSerialized] public static LevelMetaDataV2[] LevelMetas = mapMetaData;

    // Challenge levels: raw level rows by stage, and the chance the configured drop is kept.
    [NonSerialized] private static int ChallengeStageCount = 10;
    [NonSerialized] private static float ChallengeDropKeepRate = 0.35f;

    // Lines of "id,type,area,stage,index,intervals,next", then optionally the stamina a fight
    // costs and the world lines an inside-world level stands on (their digits, "123").
    public static void LoadData()
    {
        TextAsset table = AssetBundleData.LoadAsset("Data/Map/LevelMeta") as TextAsset;
        foreach (string line in table.text.Split('\n'))
        {
            string[] cells = line.Trim().Split(',');
            if (cells.Length < 7 || cells[0].StartsWith("#"))
            {
                continue;
            }
            int id = int.Parse(cells[0]);
            mapMetaData[id] = new LevelMetaDataV2(id, int.Parse(cells[1]), int.Parse(cells[2]), int.Parse(cells[3]), int.Parse(cells[4]), int.Parse(cells[5]), int.Parse(cells[6]));
            int cost = cells.Length > 7 ? int.Parse(cells[7]) : 0;
            for (int slot = 0; slot < N_LV_MAX_INTERVAL_AMOUNT; slot++)
            {
                mapMetaData[id].SetCost(slot, cost);
                mapMetaData[id].SetWorInfo(slot, cells.Length > 8 && cells[8].Contains(slot.ToString()) ? INT_WOR_TYPE_LEVEL : INT_WOR_TYPE_UNDECIDED);
            }
        }
    }

    public static int GetMapIndex(int levelId)
    {
        return getMapAreaIndexByLevelID(levelId);
    }

    public static int getMapAreaIndexByLevelID(int levelId)
    {
        int area = 0;
        while (area + 1 < LEVEL_ID_BASE_VALUE.Length && levelId > LEVEL_ID_BASE_VALUE[area + 1])
        {
            area++;
        }
        return area;
    }

    // UVs of icon cell iconIndex, row by row from the top left of a sheet of the given size.
    public static Vector2[] GetIconUVs(int iconIndex, float width, float height)
    {
        float left = (iconIndex % IconColumns) * IconSize / width;
        float top = 1f - (iconIndex / IconColumns) * IconSize / height;
        float right = left + IconSize / width;
        float bottom = top - IconSize / height;
        return new Vector2[] { new Vector2(left, bottom), new Vector2(right, top), new Vector2(right, bottom), new Vector2(left, top) };
    }

    // Balls over the map slot make it move faster, one speed step for every three balls.
    public static int calcBallSpeed(int balls)
    {
        return 1 + balls / 3;
    }

    // The scene of a level: each mode of a map area has its own suite.
    public static int GetSceneSuiteID(int levelId, int sceneIndex)
    {
        return SceneData.SCENE_SUITE_13 + (getMapAreaIndexByLevelID(levelId) * ModeCount + sceneIndex) % (SceneData.SCENE_SUITE_28 - SceneData.SCENE_SUITE_13 + 1);
    }

    // An endless level's map type grows with its raw hard level, one step per ten.
    public static int getProgressLevel(int levelRaw)
    {
        return 1 + levelRaw / 10;
    }

    public static bool IsThereTheNextStage(int levelId, int stage, int expLevel)
    {
        return stage < ChallengeStageCount && mapMetaData[levelId] != null;
    }

    // The team of the next stage is the player's level less one per stage, at least level 1, so
    // the dynamic hard level (player's bonus less this team's) is never below zero.
    public static int GetNextStageTeamID(int levelId, int stage, int expLevel)
    {
        return Mathf.Clamp(expLevel - stage, 1, HardLevelData.HardLevelBonuses.Length - 1);
    }

    // Challenge rows: raw id = level * 100 + stage.
    public static int GetChallengeLevelRaw(int levelId, int stage, int expLevel)
    {
        return levelId * 100 + stage;
    }

    public static int GetChallengeDropID(int levelId, int stage, int expLevel)
    {
        return stage + 1 >= ChallengeStageCount ? 3000 + levelId : 0;
    }

    public static float GetChallengeDropPos(int levelId, int stage, int expLevel)
    {
        return ChallengeDropKeepRate;
    }

    public static int GetChallengeStaticHardLevel(int levelId, int stage, int expLevel)
    {
        return expLevel > 30 ? stage + 5 : 0;
    }

    public static int GetChallengeNextLevelId(int levelId, int stage, int expLevel)
    {
        return stage < ChallengeStageCount ? levelId : levelId + 1;
    }

    public static int GetChallengeNextLevelType(int levelId, int stage, int expLevel)
    {
        return LevelTypeChallenge;
    }
}
