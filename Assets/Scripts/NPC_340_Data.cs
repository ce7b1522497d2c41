/*
 * Holds tuning numbers, an opaque tint colour and UV quads for idle, walk, attack, hurt, death and
 * respawn for one NPC type, all as shared statics. The helpers multiply either a private
 * multiplier or the public MaxShots by the NPCData.BUBBLEft or BUBBLEr entry at the size index.
 * GetFrameCount scales BUBBLEh instead. Because MaxShots is public and writable, code that assigns
 * it also changes GetScaledVerticalOffset.
 */
using UnityEngine;

/// <summary>
/// Unity's serializer skips static fields, so this attribute exposes none of them; the values come
/// only from the initializers or from runtime assignment.
/// </summary>
[System.Serializable]
public class NPC_340_Data
{
    public static float MaxSpeed = 66;
    public static float PatrolSpeed = 66;
    public static float DetectRange = 120;
    public static float AttackCooldown = 1f;
    public static float ArenaHeight = 866;

    public static float ProjectileSpeed = 5f;
    public static float SpreadAngle = 0.11f;
    public static float FireArc = 90f;
    public static float AimAngle = 45f;
    public static float ShotRange = 100;
    public static float SmoothingFactor = 0.8f;
    public static float MaxDistance = 800f;
    /// <summary>
    /// The alpha is 1, so the tint is fully opaque; each channel lies in Unity's 0..1 colour range.
    /// </summary>
    public static Color TintColor = new Color(0.19607843f, 0.91764706f, 0.06666667f, 1);
    public static int BurstCount = 40;
    public static float BurstDelay = 20f;
    public static float ReloadTime = 3f;
    public static float RecoilForce = 2f;
    public static int ThinkFrames = 60;
    public static int ThinkLimit = 100;
    public static int MaxShots = 3;
    public static int ScoreValue = 1100;
    public static int HealthPoints = 50;
    public static float HalfWidth = 0.25f;
    /// <summary>
    /// These private multipliers are read only by the helpers at the bottom of the class.
    /// </summary>
    private static float BAD_ANGLE_FULL = 70f;
    private static float BAD_ANGLE_SPLIT = 50f;
    private static float BAD_STOPSPLIT = 1F;
    private static float BADSHOT_PER = 0.33333f;
    private static float MINISIZE_PER = 12;
    public static float MinScale = 0.1f;

    /// <summary>
    /// Corners are ordered (minU,minV), (maxU,maxV), (maxU,minV), (minU,maxV), and every array here
    /// keeps that order. This array holds one quad, matching the single IdleWeights and
    /// IdleFrameIndices entry.
    /// </summary>
    public static Vector2[] SpriteUvsIdle = new Vector2[] {
        new Vector2(0.00390625f,0.34765625f),
        new Vector2(0.26757812f,0.6699219f),
        new Vector2(0.26757812f,0.34765625f),
        new Vector2(0.00390625f,0.6699219f)
    };

    public static int IdleFrameCount = 14;
    public static float[] IdleWeights = new float[1] { 0f };
    public static int[] IdleFrameIndices = new int[1] { 0 };

    public static float IdleFrameStep = 0.125f;

    /// <summary>
    /// Holds two quads: the walk region, then an exact copy of the idle quad. WalkTimings gives one
    /// entry to each.
    /// </summary>
    public static Vector2[] SpriteUvsWalk = new Vector2[] {
        new Vector2(0.00390625f,0.6738281f),
        new Vector2(0.26757812f,0.99609375f),
        new Vector2(0.26757812f,0.6738281f),
        new Vector2(0.00390625f,0.99609375f),

        new Vector2(0.00390625f,0.34765625f),
        new Vector2(0.26757812f,0.6699219f),
        new Vector2(0.26757812f,0.34765625f),
        new Vector2(0.00390625f,0.6699219f)
    };

    public static int WalkFrameCount = 14;
    public static float[] WalkTimings = new float[] { 0, 0.1f };

    public static int[] WalkFrameIndices = new int[1] { 0 };
    public static float WalkSpeedScale = 1f;

    /// <summary>
    /// Holds four quads: the attack region, the idle quad, the walk region and the idle quad again.
    /// They pair with the four AttackThresholds and AttackFrameOrder entries.
    /// </summary>
    public static Vector2[] SpriteUvsAttack = new Vector2[] {
        new Vector2(0.27148438f,0.6738281f),
        new Vector2(0.53515625f,0.99609375f),
        new Vector2(0.53515625f,0.6738281f),
        new Vector2(0.27148438f,0.99609375f),

        new Vector2(0.00390625f,0.34765625f),
        new Vector2(0.26757812f,0.6699219f),
        new Vector2(0.26757812f,0.34765625f),
        new Vector2(0.00390625f,0.6699219f),

        new Vector2(0.00390625f,0.6738281f),
        new Vector2(0.26757812f,0.99609375f),
        new Vector2(0.26757812f,0.6738281f),
        new Vector2(0.00390625f,0.99609375f),
        new Vector2(0.00390625f,0.34765625f),
        new Vector2(0.26757812f,0.6699219f),
        new Vector2(0.26757812f,0.34765625f),
        new Vector2(0.00390625f,0.6699219f),
    };

    public static int AttackFrameCount = 14;
    public static float[] AttackThresholds = new float[] { 0, 0.85f, 0.9f, 0.975f };
    public static int[] AttackFrameOrder = new int[] { 0, 1, 2, 3 };

    public static float AttackTimeout = 99999;

    public static Vector2[] SpriteUvsHurt = new Vector2[] {
        new Vector2(0.00390625f,0.021484375f),
        new Vector2(0.26757812f,0.34375f),
        new Vector2(0.26757812f,0.021484375f),
        new Vector2(0.00390625f,0.34375f),
    };

    public static int HurtFrameCount = 14;
    public static float[] HurtWeights = new float[1] { 0f };
    public static int[] HurtFrameIndices = new int[1] { 0 };

    /// <summary>
    /// DeathFrameCount is 17, while the death and respawn arrays below each hold a single quad.
    /// </summary>
    public static int DeathFrameCount = 17;

    public static Vector2[] SpriteUvsDeath = new Vector2[] {
        new Vector2(0.6738281f,0.60546875f),
        new Vector2(0.8046875f,0.99609375f),
        new Vector2(0.8046875f,0.60546875f),
        new Vector2(0.6738281f,0.99609375f)
    };

    public static Vector2[] SpriteUvsRespawn = new Vector2[] {
        new Vector2(0.5390625f,0.60546875f),
        new Vector2(0.6699219f,0.99609375f),
        new Vector2(0.6699219f,0.60546875f),
        new Vector2(0.5390625f,0.99609375f),
    };

    /// <summary>
    /// Multiplies the public MaxShots by BUBBLEr[size]: with MaxShots at 3 and an entry of 0.5 it
    /// returns 1.5.
    /// </summary>
    public static float GetScaledVerticalOffset(int size)
    {
        return MaxShots * NPCData.BUBBLEr[size];
    }

    public static float GetHorizontalOffset(int size)
    {
        // Returns 70 * BUBBLEft[size], so an entry of 0.5 gives 35.
        return BAD_ANGLE_FULL * NPCData.BUBBLEft[size];
    }

    /// <summary>
    /// Reads the same BUBBLEft entry as GetHorizontalOffset, so the two results keep a fixed 50:70
    /// ratio for every size.
    /// </summary>
    public static float GetVerticalOffset(int size)
    {
        return BAD_ANGLE_SPLIT * NPCData.BUBBLEft[size];
    }

    /// <summary>
    /// BAD_STOPSPLIT is 1, so this returns BUBBLEr[size] unchanged.
    /// </summary>
    public static float GetVerticalSpacing(int size)
    {
        return BAD_STOPSPLIT * NPCData.BUBBLEr[size];
    }

    /// <summary>
    /// Sizes 3 and up return BADSHOT_PER, and any other int returns 0.66666 without reading a
    /// table.
    /// </summary>
    public static float GetRatio(int size)
    {
        return (size > 2) ? BADSHOT_PER : 0.66666F;
    }

    /// <summary>
    /// The product 12 * BUBBLEh[size] is truncated toward zero: an entry of 1.3 gives 15.6 and
    /// returns 15.
    /// </summary>
    public static int GetFrameCount(int size)
    {
        return (int)(MINISIZE_PER * NPCData.BUBBLEh[size]);
    }
}
