/*
 * Holds one NPC kind's range, dash, shield, summon and teleport settings and its sprite-animation
 * tables as static fields shared by every caller. Five methods at the end turn NPCLevel into
 * values: four scale a private base by an NPCData table entry, the last of them truncating to int,
 * and GetSummonFactor picks between two constants at a level threshold. ComputeLeashSpeed and
 * ComputeShieldSpeed read the same bnf table, so their results move together.
 */
using UnityEngine;

// Most of these are defaults, and can be overwritten

[System.Serializable]
public class NPC_270_Data {
    public NPC_270_Data() { }

    [System.NonSerialized]
    public static float GuardRadius = 500;
    [System.NonSerialized]
    public static float LeashRadius = 450;

    [System.NonSerialized]
    public static float AggroDistance = 120f;
    [System.NonSerialized]
    public static float GlobalScale = 1f;
    [System.NonSerialized]
    public static float ArenaBaseHeight = 866f;

    [System.NonSerialized]
    public static float DashDistance = 300;
    [System.NonSerialized]
    public static float DashMaxDistance = 600;
    [System.NonSerialized]
    public static float DashSpeedScale = 1f;
    [System.NonSerialized]
    public static float ShieldHealth = 100;
    [System.NonSerialized]
    public static float ShieldRegenRate = 2f;
    [System.NonSerialized]
    public static float ShieldBreakTime = 1.08f;
    [System.NonSerialized]
    public static float SummonRange = 300f;
    [System.NonSerialized]
    public static float SummonMaxRange = 600f;
    [System.NonSerialized]
    public static int SummonCount = 1;
    [System.NonSerialized]
    public static int SummonLimit = 200;
    [System.NonSerialized]
    public static float TeleportRange = 200;
    [System.NonSerialized]
    public static float TeleportChance = 0.8f;
    [System.NonSerialized]
    public static int ThinkFrameRate = 60;
    [System.NonSerialized]
    public static int ThinkFrameCount = 100;
    [System.NonSerialized]
    public static float ThinkInterval = 0.4f;

    /// <summary>
    /// Private bases read only by the level methods below; SPEED_GRAVITATE and SPEED_SHIELD both
    /// multiply NPCData.bnf, so for the same level shield speed is 32 times leash speed.
    /// </summary>
    [System.NonSerialized]
    static float SPEED_STRAIGHT = 55f;
    [System.NonSerialized]
    static float SPEED_GRAVITATE = 0.5f;
    [System.NonSerialized]
    static float SPEED_SHIELD = 16f;
    [System.NonSerialized]
    static float GRAVITATE_PERCENTAGE = 0.33333f;
    [System.NonSerialized]
    static float ANIMATION = 6f;

    [System.NonSerialized]
    public static float TeleportJitter = 0.1f;

    /// <summary>
    /// One frame at u 0.00390625 to 0.30078125, v 0.015625 to 0.29882812; corners run (u0,v0),
    /// (u1,v1), (u1,v0), (u0,v1), the order every UV array here uses.
    /// </summary>
    [System.NonSerialized]
    public static Vector2[] ScoutFrameUvs =
    {
        new Vector2 (0.00390625f, 0.015625f),
        new Vector2 (0.30078125f, 0.29882812f),
        new Vector2 (0.30078125f, 0.015625f),
        new Vector2 (0.00390625f, 0.29882812f)
    };

    [System.NonSerialized]
    public static int ScoutFrameRate = 15;

    [System.NonSerialized]
    public static float[] ScoutFrameTimes = { 0.0f };

    [System.NonSerialized]
    public static int[] ScoutFrameIndices = { 0 };

    [System.NonSerialized]
    public static float ScoutFrameDuration = 1.0f / 8.0f;

    /// <summary>
    /// Two frames: a rectangle at u 0.38671875 to 0.68359375, v 0.7128906 to 0.99609375, then a
    /// literal copy of the scout rectangle.
    /// </summary>
    [System.NonSerialized]
    public static Vector2[] GuardFrameUvs =
    {
        new Vector2 (0.38671875f, 0.7128906f),
        new Vector2 (0.68359375f, 0.99609375f),
        new Vector2 (0.68359375f, 0.7128906f),
        new Vector2 (0.38671875f, 0.99609375f),

        new Vector2 (0.00390625f, 0.015625f),
        new Vector2 (0.30078125f, 0.29882812f),
        new Vector2 (0.30078125f, 0.015625f),
        new Vector2 (0.00390625f, 0.29882812f)
    };

    [System.NonSerialized]
    public static int GuardFrameRate = 15;

    [System.NonSerialized]
    public static float[] GuardFrameTimes = { 0.0f, 0.1f };
    
    [System.NonSerialized]
    public static int[] GuardFrameIndices = { 0 };

    [System.NonSerialized]
    public static float GuardFrameScale = 1.0f;

    /// <summary>
    /// Four frames: a rectangle at u 0.3046875 to 0.6015625 on the scout row, then copies of the
    /// scout, first guard and scout rectangles; editing those leaves these copies unchanged, and
    /// the four-entry times and indices arrays below match this frame count.
    /// </summary>
    [System.NonSerialized]
    public static Vector2[] SummonFrameUvs =
    {
        new Vector2 (0.3046875f, 0.015625f),
        new Vector2 (0.6015625f, 0.29882812f),
        new Vector2 (0.6015625f, 0.015625f),
        new Vector2 (0.3046875f, 0.29882812f),

        new Vector2 (0.00390625f, 0.015625f),
        new Vector2 (0.30078125f, 0.29882812f),
        new Vector2 (0.30078125f, 0.015625f),
        new Vector2 (0.00390625f, 0.29882812f),

        new Vector2 (0.38671875f, 0.7128906f),
        new Vector2 (0.68359375f, 0.99609375f),
        new Vector2 (0.68359375f, 0.7128906f),
        new Vector2 (0.38671875f, 0.99609375f),

        new Vector2 (0.00390625f, 0.015625f),
        new Vector2 (0.30078125f, 0.29882812f),
        new Vector2 (0.30078125f, 0.015625f),
        new Vector2 (0.00390625f, 0.29882812f)
    };

    [System.NonSerialized]
    public static int SummonFrameRate = 15;

    [System.NonSerialized]
    public static float[] SummonFrameTimes = { 0.0f, 0.85f, 0.9f, 0.975f };

    [System.NonSerialized]
    public static int[] SummonFrameIndices = { 0, 1, 2, 3 };

    [System.NonSerialized]
    public static float SummonFrameTimeout = (99999);

    /// <summary>
    /// One frame at u 0.40039062 to 0.6972656, v 0.31054688 to 0.59375.
    /// </summary>
    [System.NonSerialized]
    public static Vector2[] TeleportFrameUvs =
    {
        new Vector2 (0.40039062f, 0.31054688f),
        new Vector2 (0.6972656f, 0.59375f),
        new Vector2 (0.6972656f, 0.31054688f),
        new Vector2 (0.40039062f, 0.59375f)
    };

    [System.NonSerialized]
    public static int TeleportFrameRate = 15;

    [System.NonSerialized]
    public static float[] TeleportFrameTimes = { 0.0f };

    [System.NonSerialized]
    public static int[] TeleportFrameIndices = { 0 };

    /// <summary>
    /// Base 55 times NPCData.bne at index NPCLevel; an entry of 2 gives 110.
    /// </summary>
    public static float ComputeGuardSpeed(int NPCLevel)
    {
        return SPEED_STRAIGHT * NPCData.bne[NPCLevel];
    }

    /// <summary>
    /// Base 0.5 times NPCData.bnf at index NPCLevel; an entry of 3 gives 1.5, against 48 from
    /// ComputeShieldSpeed for the same level.
    /// </summary>
    public static float ComputeLeashSpeed(int NPCLevel)
    {
        return SPEED_GRAVITATE * NPCData.bnf[NPCLevel];
    }

    public static float ComputeShieldSpeed(int NPCLevel)
    {
        return SPEED_SHIELD * NPCData.bnf[NPCLevel];
    }

    /// <summary>
    /// Levels above 2 get 0.33333; level 2 and below, including 0 and negative levels, get 0.66666.
    /// </summary>
    public static float GetSummonFactor(int NPCLevel)
    {
        return NPCLevel > 2 ? GRAVITATE_PERCENTAGE : 0.66666f;
    }

    /// <summary>
    /// Truncated to int: base 6 times an entry of 1.25 is 7.5, giving 7.
    /// </summary>
    public static int ComputeTeleportSpeed(int NPCLevel)
    {
        return (int)(ANIMATION * NPCData.bng[NPCLevel]);
    }
}
