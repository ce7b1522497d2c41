using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ranged enemy of kind 200: keeps its distance and shoots, like ArcherNpc.
/// </summary>
[Serializable]
public class NPC_200 : ArcherNpc
{
    public NPC_200(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
                 List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
        : base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID)
    {
    }
}
