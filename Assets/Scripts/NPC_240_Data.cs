/*
 * Holds one NPC kind's tuning values, level-scaled speed and range formulas, and sprite-animation
 * tables, all as static fields shared by every caller. The level methods come first and read
 * private bases declared further down; C# initializes those static fields before the methods can
 * read them, so their order in the source does not matter. Four methods scale a base by an NPCData
 * table entry chosen with NPCLevel, ComputeDecayingHopSpeed instead shrinks its base linearly with
 * the level, and GetRetreatFactor returns a constant.
 */
using UnityEngine;

// Most of these are defaults, and can be overwritten

[System.Serializable]
public class NPC_240_Data
{
    public NPC_240_Data() { }

    /// <summary>
    /// Base 50 times NPCData.bne at index NPCLevel; an entry of 1.2 gives 60.
    /// </summary>
    public static float ComputeStrafeSpeed(int NPCLevel) {

        return TURTLE_LOCKON_SPEED * NPCData.bne[NPCLevel];
    }

    public static float ComputeRetreatSpeed(int NPCLevel)
    {

        return TURTLE_CHARGE_SPEED * NPCData.bnf[NPCLevel];
    }

    /// <summary>
    /// Returns 0.666666 for any NPCLevel.
    /// </summary>
    public static float GetRetreatFactor(int NPCLevel) {

        return TURTLE_IDLE_SPEED;
    }

    /// <summary>
    /// The cast to int truncates: base 5 times an entry of 1.7 is 8.5, giving 8.
    /// </summary>
    public static int ComputeTrackRange(int NPCLevel)
    {

        return (int)(TURTLE_WINDUP_TIME * NPCData.bng[NPCLevel]);
    }

    /// <summary>
    /// Reads no NPCData table, so any int level is accepted; the result falls linearly from the
    /// base 6 at level 1.
    /// </summary>
    public static float ComputeDecayingHopSpeed(int NPCLevel)
    {
        // The 1f forces float division, so each level removes 1/70 instead of the 0 that integer
        // division would give for levels below 71; level 36 gives 1 - 35/70 = 0.5 and a result of
        // 3.
        float decay = 1 - (NPCLevel - 1f) / 70f;
        // The floor first applies at level 65, where 1 - 64/70 is about 0.086, so higher levels
        // return 0.6; there is no upper clamp, so level 0 gives about 1.014 and a result slightly
        // above 6.
        if (decay < 0.1f)
            decay = 0.1f;
        return TURTLE_RECOVER_TIME * decay;
    }

    /// <summary>
    /// Base 7 times NPCData.bnf, the same table ComputeRetreatSpeed scales its base 0.8 with, so
    /// the two results keep a ratio of 8.75 at every level.
    /// </summary>
    public static float ComputeBobSpeed(int NPCLevel)
    {
        return TURTLE_AGGRO_TIME * NPCData.bnf[NPCLevel];
    }

    [System.NonSerialized]
    public static float PatrolRange = 50;

    [System.NonSerialized]
    public static float AggroRange = 50;

    [System.NonSerialized]
    public static float ViewDistance = 120f;
    [System.NonSerialized]
    public static float SpriteScale = 1f;
    [System.NonSerialized]
    public static float GroundReferenceHeight = 866f;
    [System.NonSerialized]
    public static int SpawnCount = 2;
    [System.NonSerialized]
    public static int MaxSpawnTotal = 150;
    [System.NonSerialized]
    public static float RespawnDelay = 0.11f;
    [System.NonSerialized]
    public static float ShyRange = 90f;
    [System.NonSerialized]
    public static float RetreatRange = 65f;
    [System.NonSerialized]
    public static float TrackRange = 100f;
    [System.NonSerialized]
    public static float ChaseSpeedRatio = 0.8f;
    [System.NonSerialized]
    public static float PursuitRadius = 800f;
    [System.NonSerialized]
    public static int PursuitFrameRate = 60;
    [System.NonSerialized]
    public static int MemoryFrames = 100;

    [System.NonSerialized]
    static float TURTLE_LOCKON_SPEED = 50f;
    [System.NonSerialized]
    static float TURTLE_CHARGE_SPEED = 0.8f;
    [System.NonSerialized]
    static float TURTLE_IDLE_SPEED = 0.666666f;
    [System.NonSerialized]
    static float TURTLE_WINDUP_TIME = 5;
    [System.NonSerialized]
    static float TURTLE_RECOVER_TIME = 6;
    [System.NonSerialized]
    public static float HopHeight = 1.916f;
    [System.NonSerialized]
    public static float HopDuration = 0.834f;
    [System.NonSerialized]
    static float TURTLE_AGGRO_TIME = 7;
    [System.NonSerialized]
    public static float DetectionDelay = 300;
    [System.NonSerialized]
    public static float ReturnDelay = 900;
    [System.NonSerialized]
    public static float PauseChance = 0.1f;

    // Render

    [System.NonSerialized]
    public static Vector2[] PatrolFrameUvs =
    {
        new Vector2 (0.6230469f, 0.05078125f),
        new Vector2 (0.90234375f, 0.36328125f),
        new Vector2 (0.90234375f, 0.05078125f),
        new Vector2 (0.6230469f, 0.36328125f)
    };

    /// <summary>
    /// The patrol rectangle above lists its corners (u0,v0), (u1,v1), (u1,v0), (u0,v1), unlike
    /// NPC_230_Data; every UV array in this class uses that order, four Vector2s per frame.
    /// </summary>
    [System.NonSerialized]
    public static int PatrolFrameRate = 10;

    [System.NonSerialized]
    public static float[] PatrolFrameTimes = { 0.0f };

    [System.NonSerialized]
    public static int[] PatrolFrameIndices = { 0 };

    [System.NonSerialized]
    public static float PatrolFrameDuration = 1.0f / 8.0f;

    /// <summary>
    /// Two frames, both at v 0.68359375 to 0.99609375: u 0.29296875 to 0.5722656, then u 0.5761719
    /// to 0.85546875.
    /// </summary>
    [System.NonSerialized]
    public static Vector2[] StrafeFrameUvs =
    {
        new Vector2 (0.29296875f, 0.68359375f),
        new Vector2 (0.5722656f, 0.99609375f),
        new Vector2 (0.5722656f, 0.68359375f),
        new Vector2 (0.29296875f, 0.99609375f),
        new Vector2 (0.5761719f, 0.68359375f),
        new Vector2 (0.85546875f, 0.99609375f),
        new Vector2 (0.85546875f, 0.68359375f),
        new Vector2 (0.5761719f, 0.99609375f)
    };

    [System.NonSerialized]
    public static int StrafeFrameRate = 10;

    [System.NonSerialized]
    public static float[] StrafeFrameTimes = { 0.0f, 0.1f };
 
    [System.NonSerialized]
    public static int[] StrafeFrameIndices = { 0 };

    [System.NonSerialized]
    public static float StrafeFrameScale = 1.0f;

    /// <summary>
    /// Four frames: a rectangle at u 0.625 to 0.9042969, v 0.3671875 to 0.6796875, then literal
    /// copies of the second, first and second strafe frames, which stay unchanged if a strafe
    /// rectangle is edited; the four-entry times and indices arrays below match this frame count.
    /// </summary>
    [System.NonSerialized]
    public static Vector2[] LungeFrameUvs =
    {
        new Vector2 (0.625f, 0.3671875f),
        new Vector2 (0.9042969f, 0.6796875f),
        new Vector2 (0.9042969f, 0.3671875f),
        new Vector2 (0.625f, 0.6796875f),
        new Vector2 (0.5761719f, 0.68359375f),
        new Vector2 (0.85546875f, 0.99609375f),
        new Vector2 (0.85546875f, 0.68359375f),
        new Vector2 (0.5761719f, 0.99609375f),
        new Vector2 (0.29296875f, 0.68359375f),
        new Vector2 (0.5722656f, 0.99609375f),
        new Vector2 (0.5722656f, 0.68359375f),
        new Vector2 (0.29296875f, 0.99609375f),
        new Vector2 (0.5761719f, 0.68359375f),
        new Vector2 (0.85546875f, 0.99609375f),
        new Vector2 (0.85546875f, 0.68359375f),
        new Vector2 (0.5761719f, 0.99609375f)
    };

    [System.NonSerialized]
    public static int LungeFrameRate = 10;

    [System.NonSerialized]
    public static float[] LungeFrameTimes = { 0.0f, 0.85f, 0.9f, 0.975f };

    [System.NonSerialized]
    public static int[] LungeFrameIndices = { 0, 1, 2, 3 };

    [System.NonSerialized]
    public static float LungeFrameTimeout = (99999);

    [System.NonSerialized]
    public static Vector2[] DodgeFrameUvs =
    {
        new Vector2 (0.33984375f, 0.26757812f),
        new Vector2 (0.6191406f, 0.5800781f),
        new Vector2 (0.6191406f, 0.26757812f),
        new Vector2 (0.33984375f, 0.5800781f)
    };

    [System.NonSerialized]
    public static int DodgeFrameRate = 10;

    [System.NonSerialized]
    public static float[] DodgeFrameTimes = { 0.0f };

    [System.NonSerialized]
    public static int[] DodgeFrameIndices = { 0 };

    /// <summary>
    /// Has no initializer, so it starts at 0.
    /// </summary>
    [System.NonSerialized]
    public static int ActiveVariant;
}
