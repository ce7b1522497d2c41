/*
 * Extends a base level's metadata with stage, world, monster and climate fields. Clone builds a
 * copy from a base level keyed by that level's meta id, and the getters expose the climate, a
 * points value and challenge items looked up in the shared InsideWorldConfigData table. The public
 * fields other than those set by the constructor start at their defaults and are filled in by the
 * caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A level of the inside world: the map level it stands on, with its stage and world, the
/// monsters and their levels, the climate and camera, and the challenges it offers.
/// </summary>
[Serializable]
public class InsideWorldMetaData : LevelMetaDataV2
{
    public int StageId;
    public int WorldId;
    public int StageBranchId;
    public int HideLevel;
    public List<int> AFP_INFO;
    public int MapClimateId;
    public int StrSourceId;
    public string BgClimate;
    public int ActionId;
    public int MinLevel;
    public int MonsterLevel;
    public int MonsterLevelRand;
    public List<int> MonsterEncounter;
    public Vector2 LevelEncounter;
    public int NameId;
    public int PrerequisiteLevel;
    public int SpawnUponTouch;
    public int CameraType;
    public int WorldType;
    public int ScoreMessageId;
    public int LockedStageCount;
    public int resetFinishChallengeCount;

    public InsideWorldMetaData(LevelMetaDataV2 levelData, int stageId, int worldId, int hideLevel, List<int> afpInfo, int mapClimateId) : base(levelData)
    {
        StageId = stageId;
        WorldId = worldId;
        // The branch id starts equal to the world id. Clone relies on this, because it passes its
        // stageBranchId in the worldId slot.
        StageBranchId = worldId;
        HideLevel = hideLevel;
        AFP_INFO = afpInfo;
        MapClimateId = mapClimateId;
        // Starts empty, so code that reads encounters can iterate it without a null check.
        MonsterEncounter = new List<int>();
    }

    public static InsideWorldMetaData Clone(LevelMetaDataV2 levelData, int strSourceId, int stageBranchId, int minLevel, int monsterLevel, int monsterLevelRand)
    {
        // The base level's meta id becomes StageId, and stageBranchId fills both WorldId and
        // StageBranchId. HideLevel and MapClimateId are 0 and the challenge list is empty, so a
        // clone offers no challenges.
        InsideWorldMetaData copy = new InsideWorldMetaData(levelData, levelData.GetLvMetaId(), stageBranchId, 0, new List<int>(), 0);
        copy.StrSourceId = strSourceId;
        copy.MinLevel = minLevel;
        copy.MonsterLevel = monsterLevel;
        copy.MonsterLevelRand = monsterLevelRand;
        return copy;
    }

    public virtual int GetEnvironment()
    {
        return MapClimateId;
    }

    public virtual int GetStars()
    {
        return GetLevelFinishPacket();
    }

    // Points the level is worth, growing with its monster level.
    public virtual int __ne52d9c508c502347344d8c07()
    {
        // For example, MinLevel 5 and MonsterLevel 3 give (5 + 3) * 10 = 80.
        return (MinLevel + MonsterLevel) * 10;
    }

    public virtual int __n77adfc95029e73b173f60e55()
    {
        return ActionId;
    }

    public virtual int __ne77b9a9ae9e30b0dbdb6f510()
    {
        return StageId;
    }

    // The challenges named in the level's AFP columns.
    public virtual List<InsideChallengeItem> __nffe679bb831c95b67dc17819()
    {
        List<InsideChallengeItem> items = new List<InsideChallengeItem>();
        // Each AFP_INFO value is used as an index into the config table.
        for (int index = 0; index < AFP_INFO.Count; index++)
        {
            // A missing table or an empty slot is skipped rather than added, so the list holds
            // only found items. It may be shorter than AFP_INFO, and it is empty when the table is
            // null.
            if (InsideWorldConfigData.InsideChallengeItems != null && InsideWorldConfigData.InsideChallengeItems[AFP_INFO[index]] != null)
            {
                items.Add(InsideWorldConfigData.InsideChallengeItems[AFP_INFO[index]]);
            }
        }
        return items;
    }
}
