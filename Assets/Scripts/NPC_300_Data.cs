using UnityEngine;
using SimpleJSON;

/// <summary>
/// Tuning of the mech boss (kind 300): its four attacks (claw, fire, laser, spear) with their
/// animator states, timings and cooldowns per hard level, the AI's reach rectangle, the laser
/// replay, and the arc of its bullets. dnd reads the overrides from the boss data file.
/// </summary>
[System.Serializable]
public class NPC_300_Data
{
	// Animator states and action ids of the attacks, after the base boss states 0 to 3.
	public static int CLAW_ACTION = 4;
	public static int FIRE_ACTION = 5;
	public static int LASER_ACTION = 6;
	public static int SPEAR_ACTION = 7;

	// Length of each attack animation, and the moment in it when the hit lands.
	public static float CLAW_ANIMATION_INTERVAL = 1.2f;
	public static float FIRE_ANIMATION_INTERVAL = 1.6f;
	public static float SPEAR_ANIMATION_INTERVAL = 2.0f;
	public static float CLAW_TRIGGER_TIME = 0.5f;
	public static float FIRE_TRIGGER_TIME = 0.7f;
	public static float LASER_TRIGGER_TIME = 0.9f;
	public static float SPEAR_TRIGGER_TIME = 1.1f;
	public static float FIRE_DAMAGE = 30f;
	public static float FIRE_STUN = 1f;

	// The laser hangs for its total time; the stretch between the recorder times is replayed.
	public static float LASER_TOTAL_HANG_TIME = 4.0f;
	public static float LASER_RECORDER_START_TIME = 1.5f;
	public static float LASER_RECORDER_STOP_TIME = 3.0f;
	public static int LASER_REPEAT_TIMES = 3;
	public static float LASER_EXTRA_TIME = 1.0f;
	public static float LASER_MOVE_VELOCITY = 40f;
	public static float MASTER_MG_NORMAL_WANDER_VELOCITY = 90f;

	// Laser effect loop: from dlx it jumps back to dlw, dlv times.
	public static int dlv = 3;
	public static float dlw = 0.6f;
	public static float dlx = 1.4f;

	// Where the shots leave the boss, relative to its position (x mirrored by facing).
	public static Vector2 CLAW_FIRE_POSITION = new Vector2(140f, 160f);
	public static Vector2 FIRE_SMOKE_POSITION = new Vector2(120f, 90f);
	public static Vector2 LASER_FIRE_POSITION = new Vector2(150f, 210f);

	// The claw is tried when the target is inside this rectangle; z counts as x times this ratio.
	public static float AI_RECTANGLE_WIDTH = 300f;
	public static float AI_RECTANGLE_HEIGHT = 120f;
	public static float SCENE_SCALE_Y_RATIO_TO_X = 2f;

	// Bullets fly an arc under the gravity g (negative), hit within collisionRange, and stand
	// height high; their shadow is drawn at the given rate.
	public static float g = -980f;
	public static float collisionRange = 40f;
	public static float height = 60f;
	public static float shadowParticleID = 0.6f;

	// Cooldowns per hard level (the last row covers every higher level).
	public static float[] ClawCooldowns = { 3.0f, 2.6f, 2.2f, 1.8f };
	public static float[] FireCooldowns = { 6.0f, 5.5f, 5.0f, 4.5f };
	public static float[] LaserCooldowns = { 14.0f, 12.5f, 11.0f, 9.5f };
	public static float[] SpearCooldowns = { 10.0f, 9.0f, 8.0f, 7.0f };

	private static float ByLevel(float[] table, int hardLevel)
	{
		return table[Mathf.Clamp(hardLevel, 0, table.Length - 1)];
	}

	public static float GetClawCooldown(int hardLevel) { return ByLevel(ClawCooldowns, hardLevel); }

	public static float GetFireCooldown(int hardLevel) { return ByLevel(FireCooldowns, hardLevel); }

	public static float GetLaserCooldown(int hardLevel) { return ByLevel(LaserCooldowns, hardLevel); }

	public static float GetSpearCooldown(int hardLevel) { return ByLevel(SpearCooldowns, hardLevel); }

	public static float GetLaserExtraTime() { return LASER_EXTRA_TIME; }

	/// <summary>Reads the values the boss data file gives; absent keys keep their defaults.</summary>
	public static void dnd(JSONNode node)
	{
		CLAW_ANIMATION_INTERVAL = Read(node, "CLAW_ANIMATION_INTERVAL", CLAW_ANIMATION_INTERVAL);
		FIRE_ANIMATION_INTERVAL = Read(node, "FIRE_ANIMATION_INTERVAL", FIRE_ANIMATION_INTERVAL);
		SPEAR_ANIMATION_INTERVAL = Read(node, "SPEAR_ANIMATION_INTERVAL", SPEAR_ANIMATION_INTERVAL);
		LASER_TOTAL_HANG_TIME = Read(node, "LASER_TOTAL_HANG_TIME", LASER_TOTAL_HANG_TIME);
		LASER_EXTRA_TIME = Read(node, "LASER_EXTRA_TIME", LASER_EXTRA_TIME);
		FIRE_DAMAGE = Read(node, "FIRE_DAMAGE", FIRE_DAMAGE);
		ClawCooldowns = ReadRow(node, "CLAW_COOLDOWN", ClawCooldowns);
		FireCooldowns = ReadRow(node, "FIRE_COOLDOWN", FireCooldowns);
		LaserCooldowns = ReadRow(node, "LASER_COOLDOWN", LaserCooldowns);
		SpearCooldowns = ReadRow(node, "SPEAR_COOLDOWN", SpearCooldowns);
		// The boss's own hits, bullets and reach, kept by the boss class.
		NPC_300.ClawDamage = Read(node, "ClawDamage", NPC_300.ClawDamage);
		NPC_300.ClawStun = Read(node, "ClawStun", NPC_300.ClawStun);
		NPC_300.BulletRadius = Read(node, "BulletRadius", NPC_300.BulletRadius);
		NPC_300.BulletSpeed = Read(node, "BulletSpeed", NPC_300.BulletSpeed);
		NPC_300.BulletLifeTime = Read(node, "BulletLifeTime", NPC_300.BulletLifeTime);
		NPC_300.LaserDamage = Read(node, "LaserDamage", NPC_300.LaserDamage);
		NPC_300.ClawSearchRadius = Read(node, "ClawSearchRadius", NPC_300.ClawSearchRadius);
		NPC_300.ClawSearchAngle = Read(node, "ClawSearchAngle", NPC_300.ClawSearchAngle);
		NPC_300.LaserStun = Read(node, "LaserStun", NPC_300.LaserStun);
		NPC_300.SpearDamage = Read(node, "SpearDamage", NPC_300.SpearDamage);
		NPC_300.SpearSearchRadius = Read(node, "SpearSearchRadius", NPC_300.SpearSearchRadius);
		NPC_300.SpearSearchOffset = Read(node, "SpearSearchOffset", NPC_300.SpearSearchOffset);
		NPC_300.SpearSearchExtent = Read(node, "SpearSearchExtent", NPC_300.SpearSearchExtent);
		NPC_300.SpearStun = Read(node, "SpearStun", NPC_300.SpearStun);
		NPC_300.HitboxRadius = Read(node, "HitboxRadius", NPC_300.HitboxRadius);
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
