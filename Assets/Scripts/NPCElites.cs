/*
 * Elite modifiers are constructed around a BaseNPC. Each one sets its ELITE_TYPE_ID from NPCData
 * and either tunes fields of its parent elite type or, for UniqueElite, changes the NPC's retreat,
 * slow and weapon-freeze ratios in ApplyEffect and undoes them in RemoveEffect.
 */
using System;
using UnityEngine;

[Serializable]
public class UniqueElite : BaseElite
{

    private int _uniqueID;

    public UniqueElite(BaseNPC npc, int uniqueID) : base(npc)
    {
        ELITE_TYPE_ID = NPCData.KindIndex15;
        _uniqueID = uniqueID;
    }

    /// <summary>
    /// Multiplies two ratios and overwrites the third. Calls must pair one-to-one with
    /// RemoveEffect, since a second ApplyEffect compounds the multipliers.
    /// </summary>
    public override void ApplyEffect()
    {
        _npc.STRONG_RETREAT_RATIO *= NPCData.AnimationSpeed;
        _npc.STRONG_SLOW_RATIO *= NPCData.TurnRate;
        _npc.STRONG_WEAPON_FREEZE_RATIO = NPCData.HealthRegenRate;
    }

    public override void RemoveEffect()
    {
        _npc.STRONG_RETREAT_RATIO /= NPCData.AnimationSpeed;
        _npc.STRONG_SLOW_RATIO /= NPCData.TurnRate;
        // The freeze ratio goes back to 1, not to whatever value it held before ApplyEffect.
        _npc.STRONG_WEAPON_FREEZE_RATIO = 1;
    }
}

[Serializable]
public class WeakLightElite : LightElite
{

    [NonSerialized]
    private static float WEAK_MIN_CREATE_TIME = 0.5f;

    public WeakLightElite(BaseNPC npc)
        : base(npc)
    {
        ELITE_TYPE_ID = NPCData.KindIndex37;
        _minCreateTime = WEAK_MIN_CREATE_TIME;
    }
}
[Serializable]
public class WeakPowerElite : PowerElite
{

    [NonSerialized]
    private static float WEAK_POWER_CD = 8;
    [NonSerialized]
    private static float WEAK_ATTACK_VALUE = 5;
    [NonSerialized]
    private static float WEAK_EXIST_TIME = 4;
    [NonSerialized]
    private static int WEAK_MAX_RANGE = 250;

    public WeakPowerElite(BaseNPC npc)
        : base(npc)
    {
        ELITE_TYPE_ID = NPCData.KindIndex38;
        _powerCD = WEAK_POWER_CD;
        // Scales with the HP multiplier of the current design level; a multiplier of 3 gives 15.
        _attackValue = WEAK_ATTACK_VALUE * NPCData.HP_MULTIPLES[MonoBasicLevel.levelManager.GetDesignLevelIndex()];
        _existTime = WEAK_EXIST_TIME;
        _maxRange = WEAK_MAX_RANGE;
    }
}
[Serializable]
public class WhiteProtectCoverElite : BaseProtectCoverElite
{

    public WhiteProtectCoverElite(BaseNPC npc)
        : base(npc)
    {
        ELITE_TYPE_ID = NPCData.KindIndex26;
        _coverType = PROTECT_COVER_WHITE;
    }
}
