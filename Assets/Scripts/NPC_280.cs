/*
 * Declares enemy kind 280 as a subclass of ArcherNpc2 that adds no members, so all of its
 * behaviour comes from the base class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ranged enemy of kind 280, shooting like ArcherNpc2.
/// </summary>
[Serializable]
public class NPC_280 : ArcherNpc2
{
    /// <summary>
    /// Passes all thirteen spawn arguments to the base constructor in the same order, so a change
    /// to the base signature must be copied here.
    /// </summary>
    public NPC_280(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
                 List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
        : base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID)
    {
    }
}
