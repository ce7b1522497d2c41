/*
 * Holds one NPC kind's combat and tuning values, sprite-animation tables and level-based
 * accessors, all as static fields shared by every caller. Six Get methods return a public field
 * unchanged and ignore NPCLevel, so assigning the field is how their results change.
 * ComputeScaledDamage and ComputeFleeSpeed scale private bases by NPCData tables indexed with
 * NPCLevel, while GetAttackFactor returns a constant.
 */
using UnityEngine;

// Most of these are defaults, and can be overwritten

[System.Serializable]
public class NPC_250_Data {
    public NPC_250_Data() { }

    [System.NonSerialized]
    public static float EngageRange = 125f;
    [System.NonSerialized]
    public static float SightRange = 160f;

    [System.NonSerialized]
    public static float PerceptionRadius = 120f;
    [System.NonSerialized]
    public static float BaseMultiplier = 1f;

    [System.NonSerialized]
    public static float ArenaDepth = 866f;
    [System.NonSerialized]
    public static float AlertDuration = 5f;
    [System.NonSerialized]
    public static float AlertSpeed = 1.66667f;
    [System.NonSerialized]
    public static float DamageMultiplier = 1f;
    [System.NonSerialized]
    public static float KnockbackMultiplier = 1f;
    [System.NonSerialized]
    public static float StunMultiplier = 5f;
    [System.NonSerialized]
    public static float ProjectileSpeed = 300;
    /// <summary>
    /// Has no initializer, so it holds 0 and GetSpawnScale returns 0 until something assigns it.
    /// </summary>
    [System.NonSerialized]
    public static float SpawnScale;
    [System.NonSerialized]
    public static float ProjectileCount = 10;
    [System.NonSerialized]
    public static int TickRate = 60;
    [System.NonSerialized]
    public static int SpawnLimit = 100;

    /// <summary>
    /// Private to this class, so this 100 is separate from the SPEED_STRAIGHT fields in the other
    /// NPC data classes.
    /// </summary>
    [System.NonSerialized]
    static float SPEED_STRAIGHT = 100;
    [System.NonSerialized]
    static float GRAVITATE_PERCENTAGE = 0.666667f;
    [System.NonSerialized]
    static float ANIMATION = 7.5f;
    [System.NonSerialized]
    public static float HitPauseTime = 0.1f;

    /// <summary>
    /// One frame covering u 0.453125 to 0.8066406 and v 0.6230469 to 0.99609375, corners listed
    /// (u0,v0), (u1,v1), (u1,v0), (u0,v1); every UV array here uses that order, four Vector2s per
    /// frame.
    /// </summary>
    [System.NonSerialized]
    public static Vector2[] ChargeFrameUvs =
    {
        new Vector2 (0.453125f, 0.6230469f),
        new Vector2 (0.8066406f, 0.99609375f),
        new Vector2 (0.8066406f, 0.6230469f),
        new Vector2 (0.453125f, 0.99609375f)
    };

    [System.NonSerialized]
    public static int ChargeFrameRate = 11;

    [System.NonSerialized]
    public static float[] ChargeFrameTimes = { 0.0f };

    [System.NonSerialized]
    public static int[] ChargeFrameIndices = { 0 };

    [System.NonSerialized]
    public static float ChargeFrameDuration = 1.0f / 8.0f;

    /// <summary>
    /// Holds two frames, each a literal copy of the charge rectangle.
    /// </summary>
    [System.NonSerialized]
    public static Vector2[] RunFrameUvs =
    {
        new Vector2 (0.453125f, 0.6230469f),
        new Vector2 (0.8066406f, 0.99609375f),
        new Vector2 (0.8066406f, 0.6230469f),
        new Vector2 (0.453125f, 0.99609375f),
        new Vector2 (0.453125f, 0.6230469f),
        new Vector2 (0.8066406f, 0.99609375f),
        new Vector2 (0.8066406f, 0.6230469f),
        new Vector2 (0.453125f, 0.99609375f)
    };

    [System.NonSerialized]
    public static int RunFrameRate = 11;

    [System.NonSerialized]
    public static float[] RunFrameTimes = { 0.0f, 0.1f };
 
    [System.NonSerialized]
    public static int[] RunFrameIndices = { 0 };

    [System.NonSerialized]
    public static float RunFrameScale = 1.0f;

    /// <summary>
    /// Four frames: the first covers u 0.00390625 to 0.35742188, v 0.24609375 to 0.6191406, and the
    /// other three repeat the charge rectangle; SlamFrameTimes and SlamFrameIndices each have four
    /// entries to match.
    /// </summary>
    [System.NonSerialized]
    public static Vector2[] SlamFrameUvs =
    {
        new Vector2 (0.00390625f, 0.24609375f),
        new Vector2 (0.35742188f, 0.6191406f),
        new Vector2 (0.35742188f, 0.24609375f),
        new Vector2 (0.00390625f, 0.6191406f),
        new Vector2 (0.453125f, 0.6230469f),
        new Vector2 (0.8066406f, 0.99609375f),
        new Vector2 (0.8066406f, 0.6230469f),
        new Vector2 (0.453125f, 0.99609375f),
        new Vector2 (0.453125f, 0.6230469f),
        new Vector2 (0.8066406f, 0.99609375f),
        new Vector2 (0.8066406f, 0.6230469f),
        new Vector2 (0.453125f, 0.99609375f),
        new Vector2 (0.453125f, 0.6230469f),
        new Vector2 (0.8066406f, 0.99609375f),
        new Vector2 (0.8066406f, 0.6230469f),
        new Vector2 (0.453125f, 0.99609375f)
    };

    [System.NonSerialized]
    public static int SlamFrameRate = 11;

    [System.NonSerialized]
    public static float[] SlamFrameTimes = { 0.0f, 0.85f, 0.9f, 0.975f };

    [System.NonSerialized]
    public static int[] SlamFrameIndices = { 0, 1, 2, 3 };

    [System.NonSerialized]
    public static float SlamFrameTimeout = (99999);

    /// <summary>
    /// Same u range as the first slam frame, at v 0.6230469 to 0.99609375.
    /// </summary>
    [System.NonSerialized]
    public static Vector2[] DeathFrameUvs =
    {
        new Vector2 (0.00390625f, 0.6230469f),
        new Vector2 (0.35742188f, 0.99609375f),
        new Vector2 (0.35742188f, 0.6230469f),
        new Vector2 (0.00390625f, 0.99609375f)
    };

    [System.NonSerialized]
    public static int DeathFrameRate = 11;

    [System.NonSerialized]
    public static float[] DeathFrameTimes = { 0.0f };
    
    [System.NonSerialized]
    public static int[] DeathFrameIndices = { 0 };

    /// <summary>
    /// Multiplying by 1 returns DamageMultiplier unchanged and NPCLevel is not read; the five
    /// getters after it follow the same pattern on their own fields.
    /// </summary>
    public static float GetDamageMultiplier(int NPCLevel)
    {
        return DamageMultiplier * 1;
    }

    public static float GetKnockbackMultiplier(int NPCLevel)
    {
        return KnockbackMultiplier * 1;
    }

    public static float GetStunMultiplier(int NPCLevel)
    {
        return StunMultiplier * 1;
    }

    public static float GetProjectileSpeed(int NPCLevel)
    {
        return ProjectileSpeed * 1;
    }

    public static float GetSpawnScale(int NPCLevel)
    {
        return SpawnScale * 1;
    }

    public static float GetProjectileCount(int NPCLevel)
    {
        return ProjectileCount * 1;
    }

    /// <summary>
    /// Base 100 times NPCData.bne at index NPCLevel; an entry of 1.3 gives 130.
    /// </summary>
    public static float ComputeScaledDamage(int NPCLevel)
    {
        return SPEED_STRAIGHT * NPCData.bne[NPCLevel];
    }

    public static float GetAttackFactor(int NPCLevel)
    {
        return GRAVITATE_PERCENTAGE;
    }

    /// <summary>
    /// Truncated to int: base 7.5 times an entry of 2 gives 15, and an entry of 2.1 gives 15.75,
    /// which also becomes 15.
    /// </summary>
    public static int ComputeFleeSpeed(int NPCLevel)
    {
        return (int)(ANIMATION * NPCData.bng[NPCLevel]);
    }
}
