/*
 * Enemy kind 220 adds nothing of its own and takes all of its behaviour from MeleeNpc2.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Melee enemy of kind 220, fighting like MeleeNpc2.
/// </summary>
[Serializable]
public class NPC_220 : MeleeNpc2
{
    /// <summary>
    /// Every spawn argument is passed unchanged to the MeleeNpc2 constructor.
    /// </summary>
    public NPC_220(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
                 List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
        : base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID)
    {
    }
}
