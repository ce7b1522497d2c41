/*
 * Holds one NPC kind's tuning values, sprite-animation tables and level-based accessors as static
 * fields shared by every caller. Seven of the Get methods return a public field unchanged and
 * ignore NPCLevel. ComputeBurstRange and ComputeBurstSpeed scale private bases by NPCData tables
 * indexed with NPCLevel, and GetBurstFactor switches between two constants at a level threshold.
 */
using UnityEngine;

// Most of these are defaults, and can be overwritten

[System.Serializable]
public class NPC_260_Data {
    public NPC_260_Data() { }

    [System.NonSerialized]
    public static float WanderRadius = 66f;
    [System.NonSerialized]
    public static float ChaseRadius = 66f;
    [System.NonSerialized]
    public static float AlertRadius = 120f;
    [System.NonSerialized]
    public static float RootScale = 1f;
    [System.NonSerialized]
    public static float ScreenReferenceHeight = 866f;
    [System.NonSerialized]
    public static float SpawnInterval = 5f;
    [System.NonSerialized]
    public static float LungeDistance = 1.6f;
    [System.NonSerialized]
    public static float ProjectileDamage = 100;
    [System.NonSerialized]
    public static float ProjectileSpread = 10;
    [System.NonSerialized]
    public static float MeleeWindup = 0.5f;
    [System.NonSerialized]
    public static float MeleeRange = 2.5f;
    [System.NonSerialized]
    public static float RecoilTime = 0.5f;
    [System.NonSerialized]
    public static float RecoilDistance = 2.5f;
    [System.NonSerialized]
    public static float HomingRange = 400;
    [System.NonSerialized]
    public static int ActionFrameRate = 60;
    [System.NonSerialized]
    public static int ActionFrameCount = 100;

    /// <summary>
    /// Private bases read only by the three level methods at the end of the class.
    /// </summary>
    [System.NonSerialized]
    static float MAX_RUNSPEED_BURST = 160f;
    [System.NonSerialized]
    static float BURST_FACTOR = 0.33333f;
    [System.NonSerialized]
    static float ANIMATIONSPEED = 10.5f;

    [System.NonSerialized]
    public static float CooldownVariance = 0.1f;

    /// <summary>
    /// One frame at u 0.35546875 to 0.703125, v 0.00390625 to 0.33203125, corners listed (u0,v0),
    /// (u1,v1), (u1,v0), (u0,v1), the order every UV array in this class uses.
    /// </summary>
    [System.NonSerialized]
    public static Vector2[] SpitFrameUvs =
    {
        new Vector2 (0.35546875f, 0.00390625f),
        new Vector2 (0.703125f, 0.33203125f),
        new Vector2 (0.703125f, 0.00390625f),
        new Vector2 (0.35546875f, 0.33203125f)
    };

    [System.NonSerialized]
    public static int SpitFrameRate = 8;

    [System.NonSerialized]
    public static float[] SpitFrameTimes = { 0.0f };

    [System.NonSerialized]
    public static int[] SpitFrameIndices = { 0 };

    [System.NonSerialized]
    public static float SpitFrameDuration = 1.0f / 8.0f;

    /// <summary>
    /// Two frames side by side at v 0.66796875 to 0.99609375: u 0.00390625 to 0.3515625, then u
    /// 0.35546875 to 0.703125.
    /// </summary>
    [System.NonSerialized]
    public static Vector2[] BurstFrameUvs =
    {
        new Vector2 (0.00390625f, 0.66796875f),
        new Vector2 (0.3515625f, 0.99609375f),
        new Vector2 (0.3515625f, 0.66796875f),
        new Vector2 (0.00390625f, 0.99609375f),
        new Vector2 (0.35546875f, 0.66796875f),
        new Vector2 (0.703125f, 0.99609375f),
        new Vector2 (0.703125f, 0.66796875f),
        new Vector2 (0.35546875f, 0.99609375f)
    };

    [System.NonSerialized]
    public static int BurstFrameRate = 8;

    [System.NonSerialized]
    public static float[] BurstFrameTimes = { 0.0f, 0.1f };

    [System.NonSerialized]
    public static int[] BurstFrameIndices = { 0 };

    [System.NonSerialized]
    public static float BurstFrameScale = 1.0f;

    /// <summary>
    /// Four frames: a rectangle at v 0.328125 to 0.65625, then literal copies of the second, first
    /// and second burst frames; editing a burst rectangle leaves these copies unchanged. The times
    /// and indices arrays below have four entries each.
    /// </summary>
    [System.NonSerialized]
    public static Vector2[] StompFrameUvs =
    {
        new Vector2 (0.00390625f, 0.328125f),
        new Vector2 (0.3515625f, 0.65625f),
        new Vector2 (0.3515625f, 0.328125f),
        new Vector2 (0.00390625f, 0.65625f),

        new Vector2 (0.35546875f, 0.66796875f),
        new Vector2 (0.703125f, 0.99609375f),
        new Vector2 (0.703125f, 0.66796875f),
        new Vector2 (0.35546875f, 0.99609375f),

        new Vector2 (0.00390625f, 0.66796875f),
        new Vector2 (0.3515625f, 0.99609375f),
        new Vector2 (0.3515625f, 0.66796875f),
        new Vector2 (0.00390625f, 0.99609375f),
        new Vector2 (0.35546875f, 0.66796875f),
        new Vector2 (0.703125f, 0.99609375f),
        new Vector2 (0.703125f, 0.66796875f),
        new Vector2 (0.35546875f, 0.99609375f)
    };

    [System.NonSerialized]
    public static int StompFrameRate = 8;

    [System.NonSerialized]
    public static float[] StompFrameTimes = { 0.0f, 0.85f, 0.9f, 0.975f };

    [System.NonSerialized]
    public static int[] StompFrameIndices = { 0, 1, 2, 3 };

    [System.NonSerialized]
    public static float StompFrameTimeout = (99999);

    [System.NonSerialized]
    public static Vector2[] FlinchFrameUvs =
    {
        new Vector2 (0.35546875f, 0.3359375f),
        new Vector2 (0.703125f, 0.6640625f),
        new Vector2 (0.703125f, 0.3359375f),
        new Vector2 (0.35546875f, 0.6640625f)
    };

    [System.NonSerialized]
    public static int FlinchFrameRate = 8;

    [System.NonSerialized]
    public static float[] FlinchFrameTimes = { 0.0f };

    [System.NonSerialized]
    public static int[] FlinchFrameIndices = { 0 };

    /// <summary>
    /// Returns ProjectileDamage as is without reading NPCLevel; the six getters after it work the
    /// same way on their own fields.
    /// </summary>
    public static float GetProjectileDamage(int NPCLevel)
    {
        return ProjectileDamage * 1;
    }

    public static float GetProjectileSpread(int NPCLevel)
    {
        return ProjectileSpread * 1;
    }

    public static float GetMeleeWindup(int NPCLevel)
    {
        return MeleeWindup * 1;
    }

    public static float GetMeleeRange(int NPCLevel)
    {
        return MeleeRange * 1;
    }

    public static float GetRecoilTime(int NPCLevel)
    {
        return RecoilTime * 1;
    }

    public static float GetRecoilDistance(int NPCLevel)
    {
        return RecoilDistance * 1;
    }

    public static float GetHomingRange(int NPCLevel)
    {
        return HomingRange * 1;
    }

    /// <summary>
    /// Base 160 times NPCData.bne at index NPCLevel; an entry of 0.5 gives 80.
    /// </summary>
    public static float ComputeBurstRange(int NPCLevel)
    {
        return MAX_RUNSPEED_BURST * NPCData.bne[NPCLevel];
    }

    /// <summary>
    /// Level 3 and above get 0.33333; level 2 and anything lower, including 0 and negative levels,
    /// get 0.66666.
    /// </summary>
    public static float GetBurstFactor(int NPCLevel)
    {
        return NPCLevel > 2 ? BURST_FACTOR : 0.66666f;
    }

    /// <summary>
    /// Truncated to int: base 10.5 times an entry of 3 is 31.5, giving 31.
    /// </summary>
    public static int ComputeBurstSpeed(int NPCLevel)
    {
        return (int)(ANIMATIONSPEED * NPCData.bng[NPCLevel]);
    }
}
