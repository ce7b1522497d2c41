/*
 * Holds one NPC type's tuning numbers and sprite-sheet UV quads as static fields, so every reader
 * shares a single copy and any runtime assignment is seen everywhere. The helper methods scale a
 * private multiplier by the NPCData.BUBBLEft, BUBBLEr or BUBBLEh entry picked by the type
 * argument. GetRatio is the exception: it only compares type with 2. Each UV array is a run of
 * four-corner quads, and the count, weight and index arrays beside it pair with those quads.
 */
using UnityEngine;

/// <summary>
/// Unity's serializer skips static members, so this attribute puts none of these fields in the
/// Inspector or in saved data. Their values come from the initializers here or from code that
/// assigns them.
/// </summary>
[System.Serializable]
public class NPC_310_Data
{
    public static float MaxSpeed = 500;
    public static float PatrolSpeed = 450;
    public static float DetectRange = 120;
    public static float AttackCooldown = 1;
    public static float ArenaHeight = 866;
    public static float ChaseDistance = 300;
    public static float LeashDistance = 600;
    public static float TurnRate = 1.0f;
    public static float AlertRadius = 100;
    public static float SightRange = 3;
    public static float StunDuration = 1.033f;
    public static float AttackRange = 200;
    public static float ThinkInterval = 60;
    public static float FleeDistance = 260;
    public static float IdleRadius = 80;
    public static float Acceleration = 6;
    public static float Deceleration = 1.033f;
    public static float MeleeRange = 250;
    public static float WanderInterval = 60;

    public static float SpawnRadius = 500;
    public static float HitboxHeight = 60;
    public static float DespawnDistance = 400;

    public static float DamageMultiplier = 0.8f;
    public static int FrameRate = 60;
    public static int FrameLimit = 100;
    public static float HalfWidth = 0.5f;

    /// <summary>
    /// SHARP_HP and the other private statics below are read only by the helper methods in this
    /// class, so changing one affects only those results.
    /// </summary>
    static float SHARP_HP = 60;
    static float SHARP_SPEED = 1;

    static float SHARP_HEMI_HP = 30;
    static float SHARP_PER = 0.33333f;
    static float MISSLINGGROW_STAGE = 7;
    public static float SmoothingFactor = 0.1f;

    /// <summary>
    /// Each quad lists its corners as (minU,minV), (maxU,maxV), (maxU,minV), (minU,maxV) in 0..1
    /// texture space, and the arrays keep that order. This one holds a single quad, matching the
    /// one entry each in IdleWeights and IdleFrameIndices.
    /// </summary>
    public static Vector2[] SpriteUvsIdle = new Vector2[] {
        new Vector2(0.49414062f,0.66796875f),
        new Vector2(0.7558594f,0.99609375f),
        new Vector2(0.7558594f,0.66796875f),
        new Vector2(0.49414062f,0.99609375f)};
    public static int IdleFrameCount = 15;
    public static float[] IdleWeights = new float[1] { 0f };
    public static int[] IdleFrameIndices = new int[1] { 0 };
    public static float IdleFrameStep = 0.125f;

    /// <summary>
    /// Holds two quads, and the second is an exact copy of the idle quad, so editing the idle
    /// region means editing it here too.
    /// </summary>
    public static Vector2[] SpriteUvsWalk = new Vector2[] {
        new Vector2(0.00390625f,0.25f),
        new Vector2(0.265625f,0.578125f),
        new Vector2(0.265625f,0.25f),
        new Vector2(0.00390625f,0.578125f),
        new Vector2(0.49414062f,0.66796875f),
        new Vector2(0.7558594f,0.99609375f),
        new Vector2(0.7558594f,0.66796875f),
        new Vector2(0.49414062f,0.99609375f)
    };

    public static int WalkFrameCount = 15;
    /// <summary>
    /// Has one entry per walk quad, starting at 0.
    /// </summary>
    public static float[] WalkTimings = new float[] { 0, 0.1f};

    public static int[] WalkFrameIndices = new int[1] { 0 };
    public static float WalkSpeedScale = 1;

    /// <summary>
    /// Holds four quads: the attack region, then the idle quad, the first walk quad and the idle
    /// quad again.
    /// </summary>
    public static Vector2[] SpriteUvsAttack = new Vector2[] {
        new Vector2(0.22851562f,0.66796875f),
        new Vector2(0.49023438f,0.99609375f),
        new Vector2(0.49023438f,0.66796875f),
        new Vector2(0.22851562f,0.99609375f),
        new Vector2(0.49414062f,0.66796875f),
        new Vector2(0.7558594f,0.99609375f),
        new Vector2(0.7558594f,0.66796875f),
        new Vector2(0.49414062f,0.99609375f),

        new Vector2(0.00390625f,0.25f),
        new Vector2(0.265625f,0.578125f),
        new Vector2(0.265625f,0.25f),
        new Vector2(0.00390625f,0.578125f),

        new Vector2(0.49414062f,0.66796875f),
        new Vector2(0.7558594f,0.99609375f),
        new Vector2(0.7558594f,0.66796875f),
        new Vector2(0.49414062f,0.99609375f)
    };

    public static int AttackFrameCount = 15;
    /// <summary>
    /// These four ascending values and the four entries of AttackFrameOrder pair one-to-one with
    /// the four attack quads.
    /// </summary>
    public static float[] AttackThresholds = new float[] { 0, 0.85f, 0.9f, 0.975f };

    public static int[] AttackFrameOrder = new int[] { 0, 1, 2, 3 };
    public static float AttackTimeout = 99999;

    public static Vector2[] SpriteUvsHurt = new Vector2[] {
                    new Vector2(0.26953125f,0.3359375f),
                    new Vector2(0.53125f,0.6640625f),
                    new Vector2(0.53125f,0.3359375f),
                    new Vector2(0.26953125f,0.6640625f),
                };

    public static int HurtFrameCount = 15;
    public static float[] HurtWeights = new float[1] { 0f };

    public static int[] HurtFrameIndices = new int[1] { 0 };
    public static float HurtFrameStep = 0.05f;

    /// <summary>
    /// Returns 60 times BUBBLEft[type], so an entry of 0.5 gives 30; type must be a valid index
    /// there.
    /// </summary>
    public static float GetHorizontalOffset(int type)
    {
        return SHARP_HP * NPCData.BUBBLEft[type];
    }

    /// <summary>
    /// SHARP_SPEED is 1, so this returns BUBBLEr[type] unchanged. GetVerticalSpacing reads the same
    /// entry times 30.
    /// </summary>
    public static float GetVerticalOffset(int type)
    {
        return SHARP_SPEED * NPCData.BUBBLEr[type];
    }

    public static float GetVerticalSpacing(int type)
    {
        return SHARP_HEMI_HP * NPCData.BUBBLEr[type];
    }

    /// <summary>
    /// Types 3 and up return SHARP_PER, while 0, 1, 2 and negatives return 0.66666. No table is
    /// read, so any int is accepted.
    /// </summary>
    public static float GetRatio(int type)
    {
        return (type > 2) ? SHARP_PER : 0.66666F;
    }

    /// <summary>
    /// The product 7 * BUBBLEh[type] is truncated toward zero by the int cast: an entry of 1.5
    /// gives 10.5 and returns 10.
    /// </summary>
    public static int GetFrameCount(int type)
    {
        return (int)(MISSLINGGROW_STAGE * NPCData.BUBBLEh[type]);
    }

    public static Vector2[] SpriteUvsDeath = new Vector2[] {
        new Vector2(0.78125f,0.2109375f),
        new Vector2(0.89453125f,0.34765625f),
        new Vector2(0.89453125f,0.2109375f),
        new Vector2(0.78125f,0.34765625f),
        new Vector2(0.8222656f,0.3515625f),
        new Vector2(0.9589844f,0.48242188f),
        new Vector2(0.9589844f,0.3515625f),
        new Vector2(0.8222656f,0.48242188f),
        new Vector2(0.6386719f,0.19726562f),
        new Vector2(0.77734375f,0.36914062f),
        new Vector2(0.77734375f,0.19726562f),
        new Vector2(0.6386719f,0.36914062f)
    };

    public static Vector2[] SpriteUvsPadding = new Vector2[] {
        new Vector2(0f,0f),
        new Vector2(0f,0f),
        new Vector2(0f,0f),
        new Vector2(0f,0f)
    };

    public static int DeathFrameCount = 16;
}
