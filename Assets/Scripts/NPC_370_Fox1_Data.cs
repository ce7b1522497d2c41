using UnityEngine;
using SimpleJSON;

/// <summary>
/// The second fox boss (kind 370, form 1): its skill state ids and, per boss hard level, the cooldown of each skill and the
/// cooldown it starts with. Load fills the tables from the world boss data file; until then the
/// defaults below hold.
/// </summary>
[System.Serializable]
public class NPC_370_Fox1_Data
{
	public static int ClawStateId = 4;
	public static int FireBallStateId = 5;
	public static int FireBlastStateId = 6;
	public static int StoneStateId = 7;

	// The highest hard level of each row; a level maps to the first row that covers it.
	public static int[] BossHardLevels = { 1, 3, 5, 99 };
	public static float[] SkillClaw1Cd = { 4f, 3.5f, 3f, 2.5f };
	public static float[] SkillClaw1StartCd = { 1f, 1f, 0.8f, 0.6f };
	public static float[] SkillClaw2Cd = { 5f, 4.5f, 4f, 3.5f };
	public static float[] SkillClaw2StartCd = { 2f, 1.8f, 1.6f, 1.4f };
	public static float[] SkillFireShockCd = { 10f, 9f, 8f, 7f };
	public static float[] SkillFireShockStartCd = { 4f, 3.5f, 3f, 2.5f };
	public static float[] SkillFireBallCd = { 8f, 7f, 6f, 5f };
	public static float[] SkillFireBallStartCd = { 3f, 2.5f, 2f, 1.5f };

	public static void Load(JSONNode itemJson)
	{
		int length = itemJson["NUM_BOSS_LEVELS"].AsInt + 1;
		if (length <= 1) return;
		BossHardLevels = new int[length];
		for (int i = 0; i < length; i++) BossHardLevels[i] = itemJson["BOSS_LEVEL_HARDLEVEL"][i].AsInt;
		SkillClaw1Cd = ReadRow(itemJson["SKILL_CLAW1_CD"], length);
		SkillClaw1StartCd = ReadRow(itemJson["SKILL_CLAW1_START_CD"], length);
		SkillClaw2Cd = ReadRow(itemJson["SKILL_CLAW2_CD"], length);
		SkillClaw2StartCd = ReadRow(itemJson["SKILL_CLAW2_START_CD"], length);
		SkillFireShockCd = ReadRow(itemJson["SKILL_FIRE_SHOCK_CD"], length);
		SkillFireShockStartCd = ReadRow(itemJson["SKILL_FIRE_SHOCK_START_CD"], length);
		SkillFireBallCd = ReadRow(itemJson["SKILL_FIRE_BALL_CD"], length);
		SkillFireBallStartCd = ReadRow(itemJson["SKILL_FIRE_BALL_START_CD"], length);
	}

	private static float[] ReadRow(JSONNode row, int length)
	{
		float[] values = new float[length];
		for (int i = 0; i < length; i++) values[i] = row[i].AsFloat;
		return values;
	}

	public static int FindLevelIndex(int lv)
	{
		for (int n = 0; n < BossHardLevels.Length; n++)
			if (lv <= BossHardLevels[n]) return n;
		return BossHardLevels.Length - 1;
	}

	public static float GetSkillClaw1Cd(int lv)
	{
		return SkillClaw1Cd[FindLevelIndex(lv)];
	}

	public static float GetSkillClaw1StartCd(int lv)
	{
		return SkillClaw1StartCd[FindLevelIndex(lv)];
	}

	public static float GetSkillClaw2Cd(int lv)
	{
		return SkillClaw2Cd[FindLevelIndex(lv)];
	}

	public static float GetSkillClaw2StartCd(int lv)
	{
		return SkillClaw2StartCd[FindLevelIndex(lv)];
	}

	public static float GetSkillFireShockCd(int lv)
	{
		return SkillFireShockCd[FindLevelIndex(lv)];
	}

	public static float GetSkillFireShockStartCd(int lv)
	{
		return SkillFireShockStartCd[FindLevelIndex(lv)];
	}

	public static float GetSkillFireBallCd(int lv)
	{
		return SkillFireBallCd[FindLevelIndex(lv)];
	}

	public static float GetSkillFireBallStartCd(int lv)
	{
		return SkillFireBallStartCd[FindLevelIndex(lv)];
	}

}
