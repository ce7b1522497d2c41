/*
 * Tracks the electric swirls this melee enemy has called in a list, which AddBossElectSwirl fills
 * and OnRemoveBossElectSwirl empties one entry at a time, and exposes the bullet fire rate from
 * the shared NPC_80_Data tuning.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Enemy of kind 80 that calls electric swirls around it; each swirl tells it when it goes away.
/// </summary>
[Serializable]
public class NpcEntity : MeleeNpc
{
    public NpcEntity(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
                 List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
        : base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID)
    {
        _swirls = new List<BossElectSwirl>();
    }

    protected List<BossElectSwirl> _swirls;

    public static float GetBulletFireRate()
    {
        return NPC_80_Data.BulletFireRate;
    }

    public virtual void AddBossElectSwirl(BossElectSwirl swirl)
    {
        _swirls.Add(swirl);
    }

    /// <summary>
    /// List.Remove drops only the first matching entry and ignores a swirl that was never added.
    /// </summary>
    public virtual void OnRemoveBossElectSwirl(BossElectSwirl swirl)
    {
        _swirls.Remove(swirl);
    }
}
