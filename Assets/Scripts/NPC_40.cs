using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Melee enemy of kind 40 carrying a shield: the shield takes the hits first, and NPCManager sums what is left of it.
/// </summary>
[Serializable]
public class NPC_40 : MeleeNpc
{
    public NPC_40(GameObject npcPrefab, int bornX, int bornZ, bool skipBorn, int runtimeID, List<int> eliteTypeList, List<int> dropList,
                 List<int> equipTypeList, List<int> equipIdList, List<int> equipLevelList, bool isLocal, bool mirror, int uniqueID)
        : base(npcPrefab, bornX, bornZ, skipBorn, runtimeID, eliteTypeList, dropList, equipTypeList, equipIdList, equipLevelList, isLocal, mirror, uniqueID)
    {
        _shieldHp = new BoundedResource(_HP.GetMax() * ShieldHpRatio, true);
    }

    // The shield holds this share of the NPC's own hit points.
    [NonSerialized]
    protected static float ShieldHpRatio = 0.5f;

    protected BoundedResource _shieldHp;

    public virtual BoundedResource GetShieldHp()
    {
        return _shieldHp;
    }

    protected override void ApplyHit(bool isKnife, float damage, int hitType, int weaponType, int skillType, int effectType, int comboIndex, BasicPlayer attacker)
    {
        if (!_shieldHp.IsEmpty())
        {
            float absorbed = Mathf.Min(damage, _shieldHp.GetCurrent());
            _shieldHp.Consume(absorbed);
            damage -= absorbed;
        }
        base.ApplyHit(isKnife, damage, hitType, weaponType, skillType, effectType, comboIndex, attacker);
    }
}
