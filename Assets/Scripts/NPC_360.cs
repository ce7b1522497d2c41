/*
 * Declares enemy kind 360 as a subclass of NPC_130 that adds no members, so all of its behaviour
 * comes from the base class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Enemy of kind 360 that guards its group, like NPC_130.
/// </summary>
[Serializable]
public class NPC_360 : NPC_130
{
    /// <summary>
    /// Passes all thirteen spawn arguments to the base constructor in the same order, so a change
    /// to the base signature must be copied here.
    /// </summary>
    public NPC_360(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
                 List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
        : base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID)
    {
    }
}
