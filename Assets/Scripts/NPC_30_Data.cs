using UnityEngine;

/// <summary>
/// Data of the dashing enemy (kind 30): whether it may dash while running, and the UV quads of
/// its sprite frames (idle, walk, attack, death), four corners each.
/// </summary>
[System.Serializable]
public class NPC_30_Data
{
    public static bool EnableDashRun = true;

    public static Vector2[] IdleFrameUvs =
    {
        new Vector2 (0.00390625f, 0.00390625f),
        new Vector2 (0.3203125f, 0.3203125f),
        new Vector2 (0.3203125f, 0.00390625f),
        new Vector2 (0.00390625f, 0.3203125f)
    };

    public static Vector2[] WalkFrameUvs =
    {
        new Vector2 (0.328125f, 0.00390625f),
        new Vector2 (0.64453125f, 0.3203125f),
        new Vector2 (0.64453125f, 0.00390625f),
        new Vector2 (0.328125f, 0.3203125f)
    };

    public static Vector2[] AttackFrameUvs =
    {
        new Vector2 (0.65234375f, 0.00390625f),
        new Vector2 (0.96875f, 0.3203125f),
        new Vector2 (0.96875f, 0.00390625f),
        new Vector2 (0.65234375f, 0.3203125f)
    };

    public static Vector2[] DeathFrameUvs =
    {
        new Vector2 (0.00390625f, 0.328125f),
        new Vector2 (0.3203125f, 0.64453125f),
        new Vector2 (0.3203125f, 0.328125f),
        new Vector2 (0.00390625f, 0.64453125f)
    };
}
