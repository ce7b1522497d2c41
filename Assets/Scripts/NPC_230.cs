using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Enemy of kind 230 that runs in and blows up, like ExplosiveNpc.
/// </summary>
[Serializable]
public class NPC_230 : ExplosiveNpc
{
    public NPC_230(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
                 List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
        : base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID)
    {
    }
}
