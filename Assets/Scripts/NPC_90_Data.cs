using UnityEngine;
using SimpleJSON;

/// <summary>
/// Data of the ghost-calling boss (kind 90) and the boss spirits it sends: how they move, how
/// long they live, how hard they hit and how much they take, per design level. feh reads the
/// overrides from the boss data file.
/// </summary>
[System.Serializable]
public class NPC_90_Data
{
    // Spirits steer toward their target by NPC_SPEED per second, never faster than MAX_NPC_SPEED.
    public static float NPC_SPEED = 240f;
    public static float MAX_NPC_SPEED = 180f;
    public static float BOSS_SPIRIT_EXIST_TIME = 8f;
    public static float BOSS_SPIRIT_COLLSION_RADIUS = 45f;
    public static float BOSS_SPIRIT_SHADOW_SIZE = 0.5f;
    public static float fcv = 0.8f;

    // A living spirit reports this faction, so it counts with the bosses.
    public static int BOSSES_TYPE = 2;

    // Depth differences count this many times less than x when distances are measured.
    public static float DepthRatio = 2f;

    // Per design level (the last entry covers every higher level).
    public static float[] BossSpiritAttackDamages = { 20f, 30f, 45f, 60f, 80f };
    public static float[] BossSpiritHPs = { 100f, 160f, 240f, 340f, 460f };

    public static float getBossSpiritAttackDamage(int level)
    {
        return BossSpiritAttackDamages[Mathf.Clamp(level, 0, BossSpiritAttackDamages.Length - 1)];
    }

    public static float getBossSpiritHP(int level)
    {
        return BossSpiritHPs[Mathf.Clamp(level, 0, BossSpiritHPs.Length - 1)];
    }

    /// <summary>Reads the values the boss data file gives; absent keys keep their defaults.</summary>
    public static void feh(JSONNode node)
    {
        NPC_SPEED = Read(node, "NPC_SPEED", NPC_SPEED);
        MAX_NPC_SPEED = Read(node, "MAX_NPC_SPEED", MAX_NPC_SPEED);
        BOSS_SPIRIT_EXIST_TIME = Read(node, "BOSS_SPIRIT_EXIST_TIME", BOSS_SPIRIT_EXIST_TIME);
        BOSS_SPIRIT_COLLSION_RADIUS = Read(node, "BOSS_SPIRIT_COLLSION_RADIUS", BOSS_SPIRIT_COLLSION_RADIUS);
        BossSpiritAttackDamages = ReadRow(node, "BOSS_SPIRIT_ATTACK_DAMAGE", BossSpiritAttackDamages);
        BossSpiritHPs = ReadRow(node, "BOSS_SPIRIT_HP", BossSpiritHPs);
    }

    private static float Read(JSONNode node, string key, float fallback)
    {
        return node[key] == null ? fallback : node[key].AsFloat;
    }

    private static float[] ReadRow(JSONNode node, string key, float[] fallback)
    {
        if (node[key] == null || node[key].Count == 0) return fallback;
        float[] row = new float[node[key].Count];
        for (int i = 0; i < row.Length; i++) row[i] = node[key][i].AsFloat;
        return row;
    }
}
