/*
 * Holds tuning numbers and sprite UV quads for a further NPC type, using the same field layout and
 * helper formulas as NPC_320_Data. It differs in TurnRate, KnockbackScale, the frame counts, the
 * UV regions and the factor in GetScaledHorizontalOffset. Every value is static and shared by all
 * readers.
 */
using UnityEngine;

/// <summary>
/// Unity's serializer skips static members, so the attribute makes none of these fields visible or
/// saved.
/// </summary>
[System.Serializable]
public class NPC_330_Data
{
    public static float MaxSpeed = 66;
    public static float PatrolSpeed = 50;
    public static float DetectRange = 120;
    public static float AttackCooldown = 1;
    public static float ArenaHeight = 866;
    public static float ChargeSpeed = 2.5f;
    public static float TurnRate = 1f;
    public static float JumpForce = 2f;
    public static float SightRange = 130;
    public static int ThinkFrames = 60;
    public static int ThinkLimit = 100;
    /// <summary>
    /// These private multipliers are read only by the helpers at the end of the class.
    /// </summary>
    static float ANGL_SHOT = 240;
    static float ANGL_SHOT_WARN = 40;
    public static float SmoothingFactor = 0.8f;
    static float BOSS_PER = 0.33333f;
    static float MINISIZE_PER = 16;
    public static float DamageMultiplier = 1;
    public static float KnockbackScale = 4;
    public static float HalfWidth = 0.5f;
    public static float MinScale = 0.1f;

    /// <summary>
    /// Corners run (minU,minV), (maxU,maxV), (maxU,minV), (minU,maxV), and the other arrays here
    /// keep that order.
    /// </summary>
    public static Vector2[] SpriteUvsIdle = new Vector2[] {
        new Vector2(0.4453125f,0.40234375f),
        new Vector2(0.71875f,0.6621094f),
        new Vector2(0.71875f,0.40234375f),
        new Vector2(0.4453125f,0.6621094f)
    };

    public static int IdleFrameCount = 12;
    public static float[] IdleWeights = new float[1] { 0f };
    public static int[] IdleFrameIndices = new int[1] { 0 };

    public static float IdleFrameStep = 0.125f;

    /// <summary>
    /// Holds two quads, and the second repeats the idle quad exactly. WalkTimings has one entry for
    /// each.
    /// </summary>
    public static Vector2[] SpriteUvsWalk = new Vector2[] {
        new Vector2(0.30078125f,0.0078125f),
        new Vector2(0.57421875f,0.26757812f),
        new Vector2(0.57421875f,0.0078125f),
        new Vector2(0.30078125f,0.26757812f),
        new Vector2(0.4453125f,0.40234375f),
        new Vector2(0.71875f,0.6621094f),
        new Vector2(0.71875f,0.40234375f),
        new Vector2(0.4453125f,0.6621094f)
    };

    public static int WalkFrameCount = 12;
    public static float[] WalkTimings = new float[] { 0, 0.1f };

    public static int[] WalkFrameIndices = new int[1] { 0 };
    public static float WalkSpeedScale = 1f;


    /// <summary>
    /// Holds four quads: the attack region, then the idle quad, the first walk quad and the idle
    /// quad. These pair with the four AttackThresholds and AttackFrameOrder entries.
    /// </summary>
    public static Vector2[] SpriteUvsAttack = new Vector2[] {
        new Vector2(0.72265625f,0.7363281f),
        new Vector2(0.99609375f,0.99609375f),
        new Vector2(0.99609375f,0.7363281f),
        new Vector2(0.72265625f,0.99609375f),
        new Vector2(0.4453125f,0.40234375f),
        new Vector2(0.71875f,0.6621094f),
        new Vector2(0.71875f,0.40234375f),
        new Vector2(0.4453125f,0.6621094f),
        new Vector2(0.30078125f,0.0078125f),
        new Vector2(0.57421875f,0.26757812f),
        new Vector2(0.57421875f,0.0078125f),
        new Vector2(0.30078125f,0.26757812f),
        new Vector2(0.4453125f,0.40234375f),
        new Vector2(0.71875f,0.6621094f),
        new Vector2(0.71875f,0.40234375f),
        new Vector2(0.4453125f,0.6621094f),
    };

    public static int AttackFrameCount = 12;
    public static float[] AttackThresholds = new float[] { 0, 0.85f, 0.9f, 0.975f };
    public static int[] AttackFrameOrder = new int[] { 0, 1, 2, 3 };

    public static float AttackTimeout = 99999;

    public static Vector2[] SpriteUvsHurt = new Vector2[] {
        new Vector2(0.72265625f,0.47265625f),
        new Vector2(0.99609375f,0.7324219f),
        new Vector2(0.99609375f,0.47265625f),
        new Vector2(0.72265625f,0.7324219f),
    };

    public static int HurtFrameCount = 12;
    public static float[] HurtWeights = new float[1] { 0f };
    public static int[] HurtFrameIndices = new int[1] { 0 };

    /// <summary>
    /// Returns 240 * BUBBLEft[size], so an entry of 0.25 gives 60.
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
    /// Sizes greater than 2 take BOSS_PER, and anything else, including negatives, takes 0.66666.
    /// </summary>
    public static float GetRatio(int size)
    {
        return (size > 2) ? BOSS_PER : 0.66666F;
    }

    /// <summary>
    /// The product 16 * BUBBLEh[size] is cast to int, dropping the fraction: an entry of 0.9 gives
    /// 14.4 and returns 14.
    /// </summary>
    public static int GetFrameCount(int size)
    {
        return (int)(MINISIZE_PER * NPCData.BUBBLEh[size]);
    }

    /// <summary>
    /// This is 16 * BUBBLEr[size], which is 0.4 of GetVerticalOffset for the same size.
    /// </summary>
    public static float GetScaledVerticalOffset(int size)
    {
        return 0.4F * ANGL_SHOT_WARN * NPCData.BUBBLEr[size];
    }

    /// <summary>
    /// Because 0.1 * 240 is about 24, this returns roughly 24 * BUBBLEft[size], a tenth of
    /// GetHorizontalOffset. An entry of 0.5 gives about 12.
    /// </summary>
    public static float GetScaledHorizontalOffset(int size)
    {
        return 0.1f * ANGL_SHOT * NPCData.BUBBLEft[size];
    }
}
