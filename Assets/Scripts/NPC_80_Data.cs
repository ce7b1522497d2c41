using UnityEngine;
using SimpleJSON;

/// <summary>
/// Tuning of the electric enemy (kind 80): its bullets, the swirls it calls and their thunder.
/// The boss data file may override any of these by name.
/// </summary>
[System.Serializable]
public class NPC_80_Data
{
	public static float BulletFireRate = 1.5f;
	public static float SpeedDecay = 0.8f;
	public static float MinSpeed = 120f;
	public static float MaxDistance = 900f;
	public static int BulletRange = 60;
	public static float BulletHeight = 80f;

	public static float SPEED_FACTOR = 1.2f;
	public static float SWIRL_FADE_TIME = 1f;
	// Colours the swirl and the thunder fade to (white, nearly transparent).
	public static Color SWIRL_TOTAL_FLASH_TIMES = new Color(1f, 1f, 1f, 0.05f);
	public static int SWIRL_FADE_FLASH_COUNT = 3;
	public static float SWIRL_INITIAL_ALPHA = 1f;
	public static float SWIRL_ENDED_ALPHA = 0.2f;
	public static float SWIRL_ATTACK_INTERVAL = 2f;

	public static float THUNDER_ACTIVE_TIME = 0.6f;
	public static float THUNDER_EXIST_TIME = 1.5f;
	public static float THUNDER_FADE_OUT_TIME_WHEN_DAMAGE_END = 0.4f;
	public static Color THUNDER_ATK_TOTAL_FLASH_TIMES = new Color(1f, 1f, 1f, 0.05f);
	public static int THUNDER_ATK_FADE_FLASH_COUNT = 2;
	public static float THUNDER_ATK_FADE_TIME = 0.3f;
	public static float THUNDER_ATK_INITIAL_ALPHA = 1f;
	public static float THUNDER_ATK_ENDED_ALPHA = 0f;
	public static Color THUNDER_GROUND_TOTAL_FLASH_TIMES = new Color(1f, 1f, 1f, 0f);
	public static int THUNDER_GROUND_FADE_FLASH_COUNT = 2;
	public static float THUNDER_GROUND_FADE_TIME = 0.5f;
	public static float THUNDER_GROUND_INITIAL_ALPHA = 0.8f;
	public static float THUNDER_GROUND_ENDED_ALPHA = 0f;
	public static float THUNDER_ATK_SPRINT_DEFENCE = 0.3f;

	// Swirl lifetime per design level: the base time plus a step per level.
	public static float SWIRL_EXIST_TIME = 6f;
	public static float SWIRL_EXIST_TIME_PER_LEVEL = 0.25f;

	public static float GetAttribute_ExistTime(int level)
	{
		return SWIRL_EXIST_TIME + SWIRL_EXIST_TIME_PER_LEVEL * level;
	}

	/// <summary>Reads the values the boss data file gives; absent keys keep their defaults.</summary>
	public static void fam(JSONNode node)
	{
		BulletFireRate = Read(node, "BulletFireRate", BulletFireRate);
		SpeedDecay = Read(node, "SpeedDecay", SpeedDecay);
		MinSpeed = Read(node, "MinSpeed", MinSpeed);
		MaxDistance = Read(node, "MaxDistance", MaxDistance);
		SPEED_FACTOR = Read(node, "SPEED_FACTOR", SPEED_FACTOR);
		SWIRL_FADE_TIME = Read(node, "SWIRL_FADE_TIME", SWIRL_FADE_TIME);
		SWIRL_ATTACK_INTERVAL = Read(node, "SWIRL_ATTACK_INTERVAL", SWIRL_ATTACK_INTERVAL);
		SWIRL_EXIST_TIME = Read(node, "SWIRL_EXIST_TIME", SWIRL_EXIST_TIME);
		THUNDER_ACTIVE_TIME = Read(node, "THUNDER_ACTIVE_TIME", THUNDER_ACTIVE_TIME);
		THUNDER_EXIST_TIME = Read(node, "THUNDER_EXIST_TIME", THUNDER_EXIST_TIME);
		THUNDER_ATK_SPRINT_DEFENCE = Read(node, "THUNDER_ATK_SPRINT_DEFENCE", THUNDER_ATK_SPRINT_DEFENCE);
	}

	private static float Read(JSONNode node, string key, float fallback)
	{
		return node[key] == null ? fallback : node[key].AsFloat;
	}
}
