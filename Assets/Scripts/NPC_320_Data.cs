/*
 * Holds tuning numbers and sprite UV quads for another NPC type, all as statics shared by every
 * reader. Each helper multiplies a private multiplier by the NPCData.BUBBLEft, BUBBLEr or BUBBLEh
 * entry at the size index. GetRatio instead just compares size with 2.
 */
using UnityEngine;

/// <summary>
/// Unity's serializer ignores static fields, so this attribute exposes none of these values; they
/// change only through the initializers or through code that assigns them.
/// </summary>
[System.Serializable]
public class NPC_320_Data
{
    public static float MaxSpeed = 66;
    public static float PatrolSpeed = 50;
    public static float DetectRange = 120;
    public static float AttackCooldown = 1;
    public static float ArenaHeight = 866;
    public static float ChargeSpeed = 2.5f;
    public static float TurnRate = 0.5f;
    public static float JumpForce = 2f;
    public static float SightRange = 130;
    public static int ThinkFrames = 60;
    public static int ThinkLimit = 100;
    /// <summary>
    /// ANGL_SHOT and ANGL_SHOT_WARN each feed both a plain helper and a scaled helper, so changing
    /// either one moves both results together.
    /// </summary>
    static float ANGL_SHOT = 240;
    static float ANGL_SHOT_WARN = 40;
    public static float SmoothingFactor = 0.8f;
    static float BOSS_PER = 0.33333f;
    static float MINISIZE_PER = 16;
    public static float DamageMultiplier = 1;
    public static float KnockbackScale = 6;
    public static float HalfWidth = 0.5f;
    public static float MinScale = 0.1f;

    /// <summary>
    /// Corners are ordered (minU,minV), (maxU,maxV), (maxU,minV), (minU,maxV), and every quad in
    /// this class follows that order.
    /// </summary>
    public static Vector2[] SpriteUvsIdle = new Vector2[] {
        new Vector2(0.52734375f,0.7167969f),
        new Vector2(0.8222656f,0.99609375f),
        new Vector2(0.8222656f,0.7167969f),
        new Vector2(0.52734375f,0.99609375f)
    };

    public static int IdleFrameCount = 11;
    public static float[] IdleWeights = new float[1] { 0f };
    public static int[] IdleFrameIndices = new int[1] { 0 };

    public static float IdleFrameStep = 0.125f;

    /// <summary>
    /// Holds two quads, the second a copy of the idle quad. WalkTimings below has one entry per
    /// quad.
    /// </summary>
    public static Vector2[] SpriteUvsWalk = new Vector2[] {
        new Vector2(0.22851562f,0.7167969f),
        new Vector2(0.5234375f,0.99609375f),
        new Vector2(0.5234375f,0.7167969f),
        new Vector2(0.22851562f,0.99609375f),
        new Vector2(0.52734375f,0.7167969f),
        new Vector2(0.8222656f,0.99609375f),
        new Vector2(0.8222656f,0.7167969f),
        new Vector2(0.52734375f,0.99609375f)
    };

    public static int WalkFrameCount = 11;
    public static float[] WalkTimings = new float[] { 0, 0.1f };

    public static int[] WalkFrameIndices = new int[1] { 0 };
    public static float tyGapHamafla = 1f;

    /// <summary>
    /// Holds four quads: the attack region, the idle quad, the first walk quad and the idle quad
    /// again. They match the four AttackThresholds and AttackFrameOrder entries.
    /// </summary>
    public static Vector2[] SpriteUvsAttack = new Vector2[] {
        new Vector2(0.22851562f,0.43359375f),
        new Vector2(0.5234375f,0.7128906f),
        new Vector2(0.5234375f,0.43359375f),
        new Vector2(0.22851562f,0.7128906f),
        new Vector2(0.52734375f,0.7167969f),
        new Vector2(0.8222656f,0.99609375f),
        new Vector2(0.8222656f,0.7167969f),
        new Vector2(0.52734375f,0.99609375f),
        new Vector2(0.22851562f,0.7167969f),
        new Vector2(0.5234375f,0.99609375f),
        new Vector2(0.5234375f,0.7167969f),
        new Vector2(0.22851562f,0.99609375f),
        new Vector2(0.52734375f,0.7167969f),
        new Vector2(0.8222656f,0.99609375f),
        new Vector2(0.8222656f,0.7167969f),
        new Vector2(0.52734375f,0.99609375f),
    };

    public static int AttackFrameCount = 11;
    public static float[] AttackThresholds = new float[] { 0, 0.85f, 0.9f, 0.975f };
    public static int[] AttackFrameOrder = new int[] { 0, 1, 2, 3 };

    public static float AttackTimeout = 99999;

    public static Vector2[] SpriteUvsHurt = new Vector2[] {
        new Vector2(0.52734375f,0.43359375f),
        new Vector2(0.8222656f,0.7128906f),
        new Vector2(0.8222656f,0.43359375f),
        new Vector2(0.5332031f,0.7128906f)
    };

    public static int HurtFrameCount = 11;
    public static float[] HurtWeights = new float[1] { 0f };
    public static int[] HurtFrameIndices = new int[1] { 0 };

    /// <summary>
    /// Returns 240 * BUBBLEft[size], so an entry of 0.5 gives 120.
    /// </summary>
    public static float GetHorizontalOffset(int size)
    {
        return ANGL_SHOT * NPCData.BUBBLEft[size];
    }

    public static float GetVerticalOffset(int size)
    {
        return ANGL_SHOT_WARN * NPCData.BUBBLEr[size];
    }

    /// <summary>
    /// Sizes 3 and up return BOSS_PER, and every other int returns 0.66666. No table is read, so
    /// out-of-range sizes do not fail here.
    /// </summary>
    public static float GetRatio(int size)
    {
        return (size > 2) ? BOSS_PER : 0.66666F;
    }

    /// <summary>
    /// The product 16 * BUBBLEh[size] is truncated toward zero by the int cast: an entry of 0.7
    /// gives 11.2 and returns 11.
    /// </summary>
    public static int GetFrameCount(int size)
    {
        return (int)(MINISIZE_PER * NPCData.BUBBLEh[size]);
    }

    /// <summary>
    /// Because 0.4 * 40 is 16, this is 16 * BUBBLEr[size], which is 0.4 of GetVerticalOffset for
    /// the same size.
    /// </summary>
    public static float GetScaledVerticalOffset(int size)
    {
        return 0.4F * ANGL_SHOT_WARN * NPCData.BUBBLEr[size];
    }

    /// <summary>
    /// Because 0.08 * 240 is about 19.2, this is roughly 19.2 * BUBBLEft[size], or 0.08 of
    /// GetHorizontalOffset for the same size.
    /// </summary>
    public static float GetScaledHorizontalOffset(int size)
    {
        return 0.08f * ANGL_SHOT * NPCData.BUBBLEft[size];
    }
}
