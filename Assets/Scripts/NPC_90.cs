using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Melee enemy of kind 90: runs at the target and strikes in reach, like MeleeNpc.
/// </summary>
[Serializable]
public class NPC_90 : MeleeNpc
{
    public NPC_90(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
                 List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
        : base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID)
    {
    }
}
