/*
 * Holds tuning values and sprite-animation tables for one NPC kind, all as static fields, so every
 * caller reads and writes one shared copy and a runtime change is seen everywhere at once. The UV,
 * frame-rate, frame-time and frame-index fields are grouped by animation: idle, walk, attack and
 * hurt. Three level methods scale a private base constant by an entry of an NPCData table chosen
 * with NPCLevel, while GetChaseFactor returns a constant.
 */
using UnityEngine;

// Most of these are defaults, and can be overwritten

[System.Serializable]
public class NPC_230_Data
{
    /// <summary>
    /// Every field is static, so a constructed instance holds no data of its own.
    /// </summary>
    public NPC_230_Data() { }

    [System.NonSerialized]
    public static float HitboxWidth = 100f;
    [System.NonSerialized]
    public static float HitboxHeight = 132f;

    [System.NonSerialized]
    public static float ViewRadius = 120f;
    [System.NonSerialized]
    public static float BaseScale = 1f;

    [System.NonSerialized]
    public static float ArenaHeight = 866f;
    [System.NonSerialized]
    public static float MaxHealth = 10000f;
    [System.NonSerialized]
    public static float AttackRange = 55f;
    [System.NonSerialized]
    public static float ChaseRange = 45f;
    [System.NonSerialized]
    public static float FleeRange = 65f;
    [System.NonSerialized]
    public static float ChaseSpeedFactor = 0.8f;
    [System.NonSerialized]
    public static float PatrolRadius = 800f;
    [System.NonSerialized]
    public static int FrameRate = 60;
    [System.NonSerialized]
    public static int SpawnWeight = 100;
    [System.NonSerialized]
    public static float IdleDelay = 0.4f;
    [System.NonSerialized]
    public static float SightDistance = BasicCamera.DefaultSmoothing * 10;
    [System.NonSerialized]
    public static float CollisionRadius = 200f;

    /// <summary>
    /// The four private bases below are read only by the level methods at the end of the class, and
    /// are separate from the same-named fields in the other NPC data classes.
    /// </summary>
    [System.NonSerialized]
    static float SPEED_STRAIGHT = 30f;
    [System.NonSerialized]
    static float SPEED_GRAVITATE = 45f;
    [System.NonSerialized]
    static float GRAVITATE_PERCENTAGE = 0.33333f;
    [System.NonSerialized]
    static float ANIMATION = 3f;

    [System.NonSerialized]
    public static float ArrivalTolerance = 0.1f;

    // Render
    [System.NonSerialized]
    public static Vector2[] IdleFrameUvs =
    {
        new Vector2 (0.62109375f, 0.6699219f),
        new Vector2 (0.62109375f + 0.0078125f * 39, 0.6699219f),
        new Vector2 (0.62109375f, 0.99609375f),
        new Vector2 (0.62109375f + 0.0078125f * 39, 0.99609375f)
    };

    /// <summary>
    /// The idle rectangle above spans u 0.62109375 to 0.92578125 (0.0078125 * 39 = 0.3046875 wide)
    /// and v 0.6699219 to 0.99609375, with its corners listed (u0,v0), (u1,v0), (u0,v1), (u1,v1).
    /// </summary>
    [System.NonSerialized]
    public static int IdleFrameRate = 15;

    [System.NonSerialized]
    public static float[] IdleFrameTimes = { 0.0f };

    [System.NonSerialized]
    public static int[] IdleFrameIndices = { 0 };

    [System.NonSerialized]
    public static float IdleFrameDuration = 1.0f / 8.0f;

    /// <summary>
    /// Every four Vector2s form one frame in the idle array's corner order, so this holds two
    /// frames at the idle width: v 0.6699219 to 0.99609375, then v 0.33984375 to 0.6660156.
    /// </summary>
    [System.NonSerialized]
    public static Vector2[] WalkFrameUvs =
    {
        new Vector2 (0.00390625f, 0.6699219f),
        new Vector2 (0.00390625f + 0.0078125f * 39, 0.6699219f),
        new Vector2 (0.00390625f, 0.99609375f),
        new Vector2 (0.00390625f + 0.0078125f * 39, 0.99609375f),
        new Vector2 (0.00390625f, 0.33984375f),
        new Vector2 (0.00390625f + 0.0078125f * 39, 0.33984375f),
        new Vector2 (0.00390625f, 0.6660156f),
        new Vector2 (0.00390625f + 0.0078125f * 39, 0.6660156f)
    };

    [System.NonSerialized]
    public static int WalkFrameRate = 15;

    [System.NonSerialized]
    public static float[] WalkFrameTimes = { 0.0f, 0.1f };
 
    [System.NonSerialized]
    public static int[] WalkFrameIndices = { 0 };

    [System.NonSerialized]
    public static float WalkFrameScale = 1.0f;

    /// <summary>
    /// Four frames: a rectangle at v 0.009765625 to 0.3359375, then literal copies of the second,
    /// first and second walk frames; editing a walk rectangle leaves these copies unchanged.
    /// </summary>
    [System.NonSerialized]
    public static Vector2[] AttackFrameUvs =
    {
        new Vector2 (0.00390625f, 0.009765625f),
        new Vector2 (0.00390625f + 0.0078125f * 39, 0.009765625f),
        new Vector2 (0.00390625f, 0.3359375f),
        new Vector2 (0.00390625f + 0.0078125f * 39, 0.3359375f),

        new Vector2 (0.00390625f, 0.33984375f),
        new Vector2 (0.00390625f + 0.0078125f * 39, 0.33984375f),
        new Vector2 (0.00390625f, 0.6660156f),
        new Vector2 (0.00390625f + 0.0078125f * 39, 0.6660156f),

        new Vector2 (0.00390625f, 0.6699219f),
        new Vector2 (0.00390625f + 0.0078125f * 39, 0.6699219f),
        new Vector2 (0.00390625f, 0.99609375f),
        new Vector2 (0.00390625f + 0.0078125f * 39, 0.99609375f),

        new Vector2 (0.00390625f, 0.33984375f),
        new Vector2 (0.00390625f + 0.0078125f * 39, 0.33984375f),
        new Vector2 (0.00390625f, 0.6660156f),
        new Vector2 (0.00390625f + 0.0078125f * 39, 0.6660156f)
    };

    [System.NonSerialized]
    public static int AttackFrameRate = 15;

    [System.NonSerialized]
    public static float[] AttackFrameTimes = { 0.0f, 0.85f, 0.9f, 0.975f };

    [System.NonSerialized]
    public static int[] AttackFrameIndices = { 0, 1, 2, 3 };

    [System.NonSerialized]
    public static float AttackFrameTimeout = (99999);

    [System.NonSerialized]
    public static Vector2[] HurtFrameUvs =
    {
        new Vector2 (0.3125f, 0.6699219f),
        new Vector2 (0.3125f + 0.0078125f * 39, 0.6699219f),
        new Vector2 (0.3125f, 0.99609375f),
        new Vector2 (0.3125f + 0.0078125f * 39, 0.99609375f)
    };

    [System.NonSerialized]
    public static int HurtFrameRate = 15;

    [System.NonSerialized]
    public static float[] HurtFrameTimes = { 0.0f };

    [System.NonSerialized]
    public static int[] HurtFrameIndices = { 0 };

    /// <summary>
    /// Multiplies the base 30 by NPCData.bne, using NPCLevel directly as the index; an entry of 1.5
    /// gives 45.
    /// </summary>
    public static float ComputeTurnSpeed(int NPCLevel)
    {
        return SPEED_STRAIGHT * NPCData.bne[NPCLevel];
    }

    public static float ComputeWanderSpeed(int NPCLevel)
    {
        return SPEED_GRAVITATE * NPCData.bnf[NPCLevel];
    }

    /// <summary>
    /// NPCLevel is not read, so every level gets 0.33333.
    /// </summary>
    public static float GetChaseFactor(int NPCLevel)
    {
        return GRAVITATE_PERCENTAGE;
    }

    /// <summary>
    /// The cast to int truncates toward zero: base 3 times an entry of 2.9 is 8.7, giving 8.
    /// </summary>
    public static int ComputeSightRange(int NPCLevel)
    {
        return (int)(ANIMATION * NPCData.bng[NPCLevel]);
    }
}
