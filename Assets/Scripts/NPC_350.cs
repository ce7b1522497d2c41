using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Enemy of kind 350 that digs in and pops up near the target, like MoleNpc.
/// </summary>
[Serializable]
public class NPC_350 : MoleNpc
{
    public NPC_350(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
                 List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
        : base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID)
    {
    }
}
