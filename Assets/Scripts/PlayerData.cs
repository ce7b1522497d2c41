using System;
using UnityEngine;

/// <summary>
/// Constants of the player character in levels: flash colors and timings, face animations,
/// effect paths and offsets, and the PvP ratios.
/// </summary>
[Serializable]
public class PlayerData
{
	[NonSerialized]
	public static int PLAYER_ID = 1;

	[NonSerialized]
	public static float MOVE_SPEED_COMMON = 300f;

	[NonSerialized]
	public static float DEFAULT_PLAYER_MOVE_SPEED = MOVE_SPEED_COMMON;

	// Flashers: target color, then the up, hold and down times in seconds.
	[NonSerialized]
	public static Color PLAYER_FLASH_GOOD_CD = new Color(0.2f, 0.8f, 0.2f, 1f);
	[NonSerialized]
	public static float PLAYER_FLASH_GOOD_STATE = 0.1f;
	[NonSerialized]
	public static float PLAYER_FLASH_GOOD_STAGE = 0.1f;
	[NonSerialized]
	public static float PLAYER_FLASH_GOOD_LAST = 0.2f;

	[NonSerialized]
	public static Color PLAYER_FLASH_MEDIC_GOOD_CD = new Color(0.3f, 1f, 0.5f, 1f);
	[NonSerialized]
	public static float PLAYER_FLASH_MEDIC_GOOD_STATE = 0.15f;
	[NonSerialized]
	public static float PLAYER_FLASH_MEDIC_GOOD_STAGE = 0.2f;
	[NonSerialized]
	public static float PLAYER_FLASH_MEDIC_GOOD_LAST = 0.3f;

	[NonSerialized]
	public static Color PLAYER_FLASH_BAD_CD = new Color(1f, 0.2f, 0.2f, 1f);
	[NonSerialized]
	public static float PLAYER_FLASH_BAD_STATE = 0.05f;
	[NonSerialized]
	public static float PLAYER_FLASH_BAD_STAGE = 0.05f;
	[NonSerialized]
	public static float PLAYER_FLASH_BAD_LAST = 0.1f;

	[NonSerialized]
	public static Color PLAYER_FLASH_REVIVE_CD = new Color(1f, 1f, 0.6f, 1f);
	[NonSerialized]
	public static float PLAYER_FLASH_REVIVE_STATE = 0.2f;
	[NonSerialized]
	public static float PLAYER_FLASH_REVIVE_STAGE = 0.3f;
	[NonSerialized]
	public static float PLAYER_FLASH_REVIVE_LAST = 0.4f;

	[NonSerialized]
	public static Color PLAYER_FLASH_FURY_CD = new Color(1f, 0.5f, 0f, 1f);
	[NonSerialized]
	public static float PLAYER_FLASH_FURY_STATE = 0.12f;
	[NonSerialized]
	public static float PLAYER_FLASH_FURY_STAGE = 0.08f;
	[NonSerialized]
	public static float PLAYER_FLASH_FURY_LAST = 0.12f;

	/// <summary>Number of flashes while fury lasts.</summary>
	[NonSerialized]
	public static int FURY = 3;

	[NonSerialized]
	public static Color DAMAGE_FLASHER_COLOR = PLAYER_FLASH_BAD_CD;
	[NonSerialized]
	public static Color HEALTH_FLASHER_COLOR = PLAYER_FLASH_GOOD_CD;
	[NonSerialized]
	public static Color goodFlashCol = PLAYER_FLASH_GOOD_CD;
	[NonSerialized]
	public static Color MEDIC_FLASHER_COLOR = PLAYER_FLASH_MEDIC_GOOD_CD;
	[NonSerialized]
	public static Color medicFlashCol = PLAYER_FLASH_MEDIC_GOOD_CD;

	/// <summary>The medic type PlayReviveEffect shows on an ordinary revive.</summary>
	[NonSerialized]
	public static int NORMAL_REVIVE_FLASHER_VALUE = 1;

	[NonSerialized]
	public static int PLAYER_HURT_AU_INDX = 2;
	[NonSerialized]
	public static float PLAYER_HURT_AU_RATIO = 0.3f;
	[NonSerialized]
	public static float HURT_AMOUNT_MAX = 3f;

	[NonSerialized]
	public static Vector3 PARTICLE_Y_OFFSET = new Vector3(0f, 100f, 0f);
	[NonSerialized]
	public static Vector3 LeechParticleOffset = new Vector3(0f, 80f, -1f);
	[NonSerialized]
	public static Vector2 FACE_OFFSET_X_LIMIT = new Vector2(-20f, 20f);
	[NonSerialized]
	public static Vector2 FACE_OFFSET_Y_LIMIT = new Vector2(90f, 130f);

	[NonSerialized]
	public static float summonCDTime = 5f;

	// Gun fire views: paths and the number of core fire types each firer uses.
	[NonSerialized]
	public static string RES_PATH_GUN_FIRE_PREFAB = "Player/GunFire";
	[NonSerialized]
	public static string GunFireViewPath = "Player/GunFireView";
	[NonSerialized]
	public static string POWER_SHOT_GUN_PATH = "Player/PowerShotGun";
	[NonSerialized]
	public static string PenetrateGun = "Player/PenetrateGun";
	[NonSerialized]
	public static string fnu = "Player/TwinJetFighterGun";
	[NonSerialized]
	public static string PL_ELIXIR_SHIELD_SHIELD_BODY_PREFAB = "Player/ElixirShieldBody";
	[NonSerialized]
	public static int MaxCoreFireTypes = 4;
	[NonSerialized]
	public static int MaxLineFires = 8;
	[NonSerialized]
	public static int GunFireEffect = 1;
	[NonSerialized]
	public static int GUN_ALIAS = 2;
	[NonSerialized]
	public static int RPG_prefab = 3;
	[NonSerialized]
	public static int angleOffsetOfAllProjectiles = 4;
	[NonSerialized]
	public static int fnx = 1;
	[NonSerialized]
	public static int PL_ELIXIR_SHIELD_FIRE_INTERVAL = 2;

	// Face animations: total time, the UV quad of each frame, and the frame sequence.
	[NonSerialized]
	public static float FACE_NORMAL_TOTAL_TIME = 3f;
	[NonSerialized]
	public static Vector2[] FACE_NORMAL_UV_LIST = Quads(0, 2);
	[NonSerialized]
	public static float[] FACE_NORMAL_TIME_LIST = new float[] { 2.8f, 0.2f };
	[NonSerialized]
	public static int[] FACE_NORMAL_ID_LIST = new int[] { 0, 1 };

	[NonSerialized]
	public static float FACE_FLAP_1_TOTAL_TIME = 0.4f;
	[NonSerialized]
	public static Vector2[] FACE_FLAP_1_UV_LIST = Quads(2, 2);
	[NonSerialized]
	public static float[] FACE_FLAP_1_TIME_LIST = new float[] { 0.2f, 0.2f };
	[NonSerialized]
	public static int[] FACE_FLAP_1_ID_LIST = new int[] { 0, 1 };

	[NonSerialized]
	public static float FACE_FLAP_2_TOTAL_TIME = 0.6f;
	[NonSerialized]
	public static Vector2[] FACE_FLAP_2_UV_LIST = Quads(4, 2);
	[NonSerialized]
	public static float[] FACE_FLAP_2_TIME_LIST = new float[] { 0.3f, 0.3f };
	[NonSerialized]
	public static int[] FACE_FLAP_2_ID_LIST = new int[] { 0, 1 };

	[NonSerialized]
	public static float FACE_SNIPER_TOTAL_TIME = 1f;
	[NonSerialized]
	public static float[] FACE_SNIPER_TIME_LIST = new float[] { 1f };
	[NonSerialized]
	public static int[] FACE_SNIPER_ID_LIST = new int[] { 0 };

	[NonSerialized]
	public static float FACE_HIT_TOTAL_TIME = 0.5f;
	[NonSerialized]
	public static Vector2[] FACE_HIT_UV_LIST = Quads(6, 1);
	[NonSerialized]
	public static float[] FACE_HIT_TIME_LIST = new float[] { 0.5f };
	[NonSerialized]
	public static int[] FACE_HIT_ID_LIST = new int[] { 0 };

	[NonSerialized]
	public static float FACE_DIE_TOTAL_TIME = 2f;
	[NonSerialized]
	public static Vector2[] FACE_DIE_UV_LIST = Quads(7, 1);
	[NonSerialized]
	public static float[] FACE_DIE_TIME_LIST = new float[] { 2f };
	[NonSerialized]
	public static int[] FACE_DIE_ID_LIST = new int[] { 0 };

	// Eye UVs, filled from the role texture's face quads (4 corners a quad).
	[NonSerialized]
	public static Vector2[] humanBlue_Eye = new Vector2[4];
	[NonSerialized]
	public static Vector2[] humanYellow_Eye = new Vector2[8];
	[NonSerialized]
	public static Vector2[] humanRobot_Eye = new Vector2[20];
	[NonSerialized]
	public static Vector2[] yellowTeam_Eye = new Vector2[4];
	[NonSerialized]
	public static Vector2[] greenTeam_Eye = new Vector2[4];

	/// <summary>
	/// Frozen time after a retreat, per main player type (role 1 to 3).
	/// </summary>
	[NonSerialized]
	private static float[] _retreatFreezeTimes = new float[] { 0.3f, 0.3f, 0.25f, 0.35f };

	// In PvP levels the control effects last shorter and black holes pull less.
	[NonSerialized]
	private static float PVP_IMMOBILIZE_DOWN = 0.5f;
	[NonSerialized]
	private static float PVP_FREEZE_DOWN = 0.5f;
	[NonSerialized]
	private static float PVP_BLIND_DOWN = 0.4f;
	[NonSerialized]
	private static float PVP_SHEEP_DOWN = 0.6f;
	[NonSerialized]
	private static float PVP_PARALYZE_DOWN = 0.5f;
	[NonSerialized]
	private static float PVP_BLACKHOLE_RESISTANCE = 0.7f;

	/// <summary>PvP multiplies every player's HP by this, so fights last longer.</summary>
	[NonSerialized]
	private static float PVP_HP_RATIO = 3f;

	/// <summary>PvP halves the experience-level ratio of enemy players.</summary>
	[NonSerialized]
	private static float PVP_ENEMY_EXP_RATIO = 0.5f;

	/// <summary>
	/// The UV corners of count consecutive quads of a 4 by 4 face sheet, from quad first.
	/// </summary>
	private static Vector2[] Quads(int first, int count)
	{
		Vector2[] uv = new Vector2[count * 4];
		for (int i = 0; i < count; i++)
		{
			float x = ((first + i) % 4) * 0.25f;
			float y = 0.75f - ((first + i) / 4) * 0.25f;
			uv[i * 4] = new Vector2(x, y);
			uv[i * 4 + 1] = new Vector2(x + 0.25f, y + 0.25f);
			uv[i * 4 + 2] = new Vector2(x + 0.25f, y);
			uv[i * 4 + 3] = new Vector2(x, y + 0.25f);
		}
		return uv;
	}

	public static float getRetreatFreeze(int playerType) => _retreatFreezeTimes[playerType];

	private static bool IsPvP(int levelType) => levelType == MapGeneralLogicDataV2.LEVEL_TYPE_PVP;

	public static float GetPvpImmobilizeTimeDownRatio(int levelType) => IsPvP(levelType) ? PVP_IMMOBILIZE_DOWN : 0f;
	public static float GetPvpFreezeTimeDownRatio(int levelType) => IsPvP(levelType) ? PVP_FREEZE_DOWN : 0f;
	public static float GetPvpBlindTimeDownRatio(int levelType) => IsPvP(levelType) ? PVP_BLIND_DOWN : 0f;
	public static float GetPvpSheepTimeDownRatio(int levelType) => IsPvP(levelType) ? PVP_SHEEP_DOWN : 0f;
	public static float GetPvpParalyzeTimeDownRatio(int levelType) => IsPvP(levelType) ? PVP_PARALYZE_DOWN : 0f;
	public static float GetBlackholeResistance(int levelType) => IsPvP(levelType) ? PVP_BLACKHOLE_RESISTANCE : 0f;

	/// <summary>HP multiplier of a PvP level, for the enemy side or the player side.</summary>
	public static float GetLevelHPRatio(bool isEnemy) => PVP_HP_RATIO;

	public static float fpe(bool isEnemy) => GetLevelHPRatio(isEnemy);

	public static float GetLevelExpTempRatio(bool isPvP, bool isEnemy) => isPvP && isEnemy ? PVP_ENEMY_EXP_RATIO : 1f;

	/// <summary>Where the blind powder sits on the player, above the head.</summary>
	public static Vector3 GetBlindPowderPosition() => new Vector3(0f, 150f, -2f);
}
