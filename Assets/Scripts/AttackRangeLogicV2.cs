using System;
using UnityEngine;

/// <summary>
/// Attack ranges looked up by bullet kind: the radius of the first weapon whose bullet is that
/// kind.
/// </summary>
[Serializable]
public class AttackRangeLogicV2
{
    public static float getBulletAttackRange(string bulletName)
    {
        for (int i = 0; i < WeaponGeneralLogicV2.BULLET_MOD_NAME_LIST.Length; i++)
        {
            if (WeaponGeneralLogicV2.BULLET_MOD_NAME_LIST[i] == bulletName) return WeaponGeneralLogicV2.AttackRadii[i];
        }
        // A bullet kind no weapon fires has no range, so nothing is pushed by it.
        return 0f;
    }
}
