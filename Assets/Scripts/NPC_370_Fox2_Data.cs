/*
 * Holds the static tuning tables for a boss NPC. They are filled from JSON and read back by level.
 * LoadLevelParams builds one SafeList per parameter, all of the same length. FindLevelIndex maps a
 * requested level to one slot shared by every table, so all getters for the same level read the
 * same column of data. LoadIterateInfo separately fills IterateInfos with ordered groups of ground
 * positions and two timing values. The fields stay null until a loader assigns them, so the
 * loaders must run before any getter or IterateInfos is used, and each later load replaces the
 * tables rather than merging into them.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// NPC 无狐2  数据文件
/// </summary>

[System.Serializable]
public class NPC_370_Fox2_Data
{
	public static float BaseRatio = 0.8f;
	
	/// <summary>
	/// State4 through State11 hold the integer that matches their suffix. They are plain static
	/// fields, not constants, so a reassignment anywhere changes the value every reader sees
	/// afterwards.
	/// </summary>
	public static int State4 = 4;
	public static int State5 = 5;
	public static int State6 = 6;
	public static int State7 = 7;
	public static int State8 = 8;
	public static int State9 = 9;
	public static int State10 = 10;
	public static int State11 = 11;
	
	/// <summary>
	/// Expects itemJson to be an array, and each element becomes the List at the same index of
	/// IterateInfos, so the outer length equals itemJson.Count. Example: two elements whose
	/// typeInfo arrays hold 3 and 1 entries give IterateInfos[0] with 3 items and IterateInfos[1]
	/// with 1. An empty itemJson yields a zero-length array rather than null.
	/// </summary>
	public static void LoadIterateInfo(SimpleJSON.JSONNode itemJson)
	{
		// The whole array is replaced, so lists built by an earlier call are dropped, not
		// extended.
		NPC_370_Fox2_Data.IterateInfos = new List<EarthBurstIterateInfo>[itemJson.Count];
		for(int i=0 ; i<itemJson.Count; i++)
		{
			NPC_370_Fox2_Data.IterateInfos[i] = new List<EarthBurstIterateInfo>();
			// Each typeInfo entry becomes one EarthBurstIterateInfo appended in JSON order, so a
			// list position matches the order the entries are written in the data.
			for(int j = 0; j< itemJson[i]["typeInfo"].Count; j++)
			{
				EarthBurstIterateInfo iter = new EarthBurstIterateInfo();
				// startTime and burstWaitTime are read as floats and passed to the new object
				// through the two methods called here, before its positions are attached.
				iter.__n8f11b05da785e43e713d0377(itemJson[i]["typeInfo"][j]["startTime"].AsFloat);
				iter.__ndbc1b4c900ffe48d575b5da5(itemJson[i]["typeInfo"][j]["burstWaitTime"].AsFloat);
				
				List<Vector3> areas = new List<Vector3>();
				for(int k=0 ; k<itemJson[i]["typeInfo"][j]["positions"].Count; k++)
				{
					// Only x and z are read and y is fixed at 0, so every position lies on the
					// ground plane. Example: an entry with x 2.5 and z -1 becomes (2.5, 0, -1).
					areas.Add( new Vector3(itemJson[i]["typeInfo"][j]["positions"][k]["x"].AsFloat , 0 ,itemJson[i]["typeInfo"][j]["positions"][k]["z"].AsFloat));
				}	
				// The complete list for this entry is handed over in one call once every position
				// is added. An entry whose positions array is empty passes an empty list.
				iter.__n084fed08b978af4d7d196a74(areas);
				
				
				NPC_370_Fox2_Data.IterateInfos[i].Add(iter);
			}			
		}
	}
	
	/// <summary>
	/// Length is NUM_BOSS_LEVELS plus one, so each per-level JSON array is read at indices 0
	/// through NUM_BOSS_LEVELS. With NUM_BOSS_LEVELS = 3, each array supplies four values at
	/// indices 0 to 3. Every table gets this same Length, which is what lets one index from
	/// FindLevelIndex be used on all of them.
	/// </summary>
	public static void LoadLevelParams(SimpleJSON.JSONNode itemJson)
	{
		int Length; Length = default(int);
		int i; i = default(int);
		Length = (itemJson["NUM_BOSS_LEVELS"].AsInt + 1);
		// Each table is created anew on every call, so values from a previous load are discarded,
		// not merged.
		NPC_370_Fox2_Data.BossHardLevels = new SafeList<int>(Length);
		NPC_370_Fox2_Data.BossHpMaxValues = new SafeList<float>(Length);
		NPC_370_Fox2_Data.NearFireAttackValues = new SafeList<float>(Length);
		NPC_370_Fox2_Data.SkillClaw1Cd = new SafeList<float>(Length);
		NPC_370_Fox2_Data.SkillClaw1StartCd = new SafeList<float>(Length);
		NPC_370_Fox2_Data.SkillClaw2Cd = new SafeList<float>(Length);
		NPC_370_Fox2_Data.SkillClaw2StartCd = new SafeList<float>(Length);
		NPC_370_Fox2_Data.SkillStoneCd = new SafeList<float>(Length);
		NPC_370_Fox2_Data.SkillStoneStartCd = new SafeList<float>(Length);
		NPC_370_Fox2_Data.SkillFireShockCd = new SafeList<float>(Length);
		NPC_370_Fox2_Data.SkillFireShockStartCd = new SafeList<float>(Length);
		NPC_370_Fox2_Data.SkillFireBallCd = new SafeList<float>(Length);
		NPC_370_Fox2_Data.SkillFireBallStartCd = new SafeList<float>(Length);
		NPC_370_Fox2_Data.SkillFlameCd = new SafeList<float>(Length);
		NPC_370_Fox2_Data.SkillFlameStartCd = new SafeList<float>(Length);
		NPC_370_Fox2_Data.SkillEarthBurstCd = new SafeList<float>(Length);
		NPC_370_Fox2_Data.SkillEarthBurstStartCd = new SafeList<float>(Length);
		NPC_370_Fox2_Data.SkillSealCd = new SafeList<float>(Length);
		NPC_370_Fox2_Data.SkillSealStartCd = new SafeList<float>(Length);
		NPC_370_Fox2_Data.ClawAttackValues = new SafeList<float>(Length);
		NPC_370_Fox2_Data.ClawAttackRanges = new SafeList<float>(Length);
		NPC_370_Fox2_Data.ClawRetreatDistances = new SafeList<float>(Length);
		NPC_370_Fox2_Data.FireBallAttackValues = new SafeList<float>(Length);
		NPC_370_Fox2_Data.FireBallMaxHpAttackRatios = new SafeList<float>(Length);
		NPC_370_Fox2_Data.FireBallSpeeds = new SafeList<float>(Length);
		NPC_370_Fox2_Data.FireBallAttackRanges = new SafeList<float>(Length);
		NPC_370_Fox2_Data.FireBallTimes = new SafeList<float>(Length);
		NPC_370_Fox2_Data.FireBlastAttackValues = new SafeList<float>(Length);
		NPC_370_Fox2_Data.FireBlastAttackRanges = new SafeList<float>(Length);
		NPC_370_Fox2_Data.FireBlastRetreatDistances = new SafeList<float>(Length);
		NPC_370_Fox2_Data.StoneExistTimes = new SafeList<float>(Length);
		NPC_370_Fox2_Data.StoneAttackValues = new SafeList<float>(Length);
		NPC_370_Fox2_Data.StoneMaxHps = new SafeList<float>(Length);
		NPC_370_Fox2_Data.StoneCurrentHpAttackRatios = new SafeList<float>(Length);
		NPC_370_Fox2_Data.StoneRetreatDistances = new SafeList<float>(Length);
		NPC_370_Fox2_Data.StoneBeHitIntervalTimes = new SafeList<float>(Length);
		NPC_370_Fox2_Data.PullTimes = new SafeList<float>(Length);
		NPC_370_Fox2_Data.MinPullScales = new SafeList<float>(Length);
		NPC_370_Fox2_Data.MaxPullScales = new SafeList<float>(Length);
		NPC_370_Fox2_Data.FirePillarAttackValues = new SafeList<float>(Length);
		NPC_370_Fox2_Data.FirePillarRetreatDistances = new SafeList<float>(Length);
		NPC_370_Fox2_Data.FirePillarMaxAngles = new SafeList<float>(Length);
		NPC_370_Fox2_Data.FirePillarAngleSpeeds = new SafeList<float>(Length);
		NPC_370_Fox2_Data.FirePillarCurrentHpAttackRatios = new SafeList<float>(Length);
		NPC_370_Fox2_Data.FirePillarCenterPowers = new SafeList<float>(Length);
		NPC_370_Fox2_Data.EarthBurstAttackValues = new SafeList<float>(Length);
		NPC_370_Fox2_Data.EarthBurstAttackRanges = new SafeList<float>(Length);
		NPC_370_Fox2_Data.EarthBurstRetreatDistances = new SafeList<float>(Length);
		NPC_370_Fox2_Data.SealMinRadiuses = new SafeList<float>(Length);
		NPC_370_Fox2_Data.SealMaxRadiuses = new SafeList<float>(Length);
		NPC_370_Fox2_Data.SealShrinkSpeeds = new SafeList<float>(Length);
		NPC_370_Fox2_Data.ImprisonTimes = new SafeList<float>(Length);
		NPC_370_Fox2_Data.HardSkinDamageReduces = new SafeList<float>(Length);
		i = 0;
		// One pass fills slot i of every table at once, keeping the tables aligned. Slot i of each
		// table always comes from element i of its own JSON array.
		for (; (i < Length); i++)
		{
			// These thresholds are what FindLevelIndex searches. They must ascend for its lookup
			// to give the next threshold up, because the search stops at the first threshold not
			// below the requested level.
			NPC_370_Fox2_Data.BossHardLevels[i] = itemJson["BOSS_LEVEL_HARDLEVEL"][i].AsInt;
			NPC_370_Fox2_Data.BossHpMaxValues[i] = itemJson["BOSS_HP_MAX_VALUES"][i].AsFloat;
			NPC_370_Fox2_Data.NearFireAttackValues[i] = itemJson["NEAR_FIRE_ATTACK_VALUE"][i].AsFloat;
			NPC_370_Fox2_Data.SkillClaw1Cd[i] = itemJson["SKILL_CLAW1_CD"][i].AsFloat;
			NPC_370_Fox2_Data.SkillClaw1StartCd[i] = itemJson["SKILL_CLAW1_START_CD"][i].AsFloat;
			NPC_370_Fox2_Data.SkillClaw2Cd[i] = itemJson["SKILL_CLAW2_CD"][i].AsFloat;
			NPC_370_Fox2_Data.SkillClaw2StartCd[i] = itemJson["SKILL_CLAW2_START_CD"][i].AsFloat;
			NPC_370_Fox2_Data.SkillStoneCd[i] = itemJson["SKILL_STONE_CD"][i].AsFloat;
			NPC_370_Fox2_Data.SkillStoneStartCd[i] = itemJson["SKILL_STONE_START_CD"][i].AsFloat;
			NPC_370_Fox2_Data.SkillFireShockCd[i] = itemJson["SKILL_FIRE_SHOCK_CD"][i].AsFloat;
			NPC_370_Fox2_Data.SkillFireShockStartCd[i] = itemJson["SKILL_FIRE_SHOCK_START_CD"][i].AsFloat;
			NPC_370_Fox2_Data.SkillFireBallCd[i] = itemJson["SKILL_FIRE_BALL_CD"][i].AsFloat;
			NPC_370_Fox2_Data.SkillFireBallStartCd[i] = itemJson["SKILL_FIRE_BALL_START_CD"][i].AsFloat;
			NPC_370_Fox2_Data.SkillFlameCd[i] = itemJson["SKILL_FLAME_CD"][i].AsFloat;
			NPC_370_Fox2_Data.SkillFlameStartCd[i] = itemJson["SKILL_FLAME_START_CD"][i].AsFloat;
			NPC_370_Fox2_Data.SkillEarthBurstCd[i] = itemJson["SKILL_EARTH_BURST_CD"][i].AsFloat;
			NPC_370_Fox2_Data.SkillEarthBurstStartCd[i] = itemJson["SKILL_EARTH_BURST_START_CD"][i].AsFloat;
			NPC_370_Fox2_Data.SkillSealCd[i] = itemJson["SKILL_SEAL_CD"][i].AsFloat;
			NPC_370_Fox2_Data.SkillSealStartCd[i] = itemJson["SKILL_SEAL_START_CD"][i].AsFloat;
			NPC_370_Fox2_Data.ClawAttackValues[i] = itemJson["CLAW_ATTACK_VALUE"][i].AsFloat;
			NPC_370_Fox2_Data.ClawAttackRanges[i] = itemJson["CLAW_ATTACK_RANGE"][i].AsFloat;
			NPC_370_Fox2_Data.ClawRetreatDistances[i] = itemJson["CLAW_RETREAT_DISTANCE"][i].AsFloat;
			NPC_370_Fox2_Data.FireBallAttackValues[i] = itemJson["FIRE_BALL_ATTACK_VALUE"][i].AsFloat;
			NPC_370_Fox2_Data.FireBallMaxHpAttackRatios[i] = itemJson["FIRE_BALL_MAX_HP_ATTACK_RATIO"][i].AsFloat;
			NPC_370_Fox2_Data.FireBallSpeeds[i] = itemJson["FIRE_BALL_SPEED"][i].AsFloat;
			NPC_370_Fox2_Data.FireBallAttackRanges[i] = itemJson["FIRE_BALL_ATTACK_RANGE"][i].AsFloat;
			NPC_370_Fox2_Data.FireBallTimes[i] = itemJson["FIRE_BALL_TIME"][i].AsFloat;
			NPC_370_Fox2_Data.FireBlastAttackValues[i] = itemJson["FIRE_BLAST_ATTACK_VALUE"][i].AsFloat;
			NPC_370_Fox2_Data.FireBlastAttackRanges[i] = itemJson["FIRE_BLAST_ATTACK_RANGE"][i].AsFloat;
			NPC_370_Fox2_Data.FireBlastRetreatDistances[i] = itemJson["FIRE_BLAST_RETREAT_DISTANCE"][i].AsFloat;
			NPC_370_Fox2_Data.StoneExistTimes[i] = itemJson["STONE_EXIST_TIME"][i].AsFloat;
			NPC_370_Fox2_Data.StoneAttackValues[i] = itemJson["STONE_ATTACK_VALUE"][i].AsFloat;
			NPC_370_Fox2_Data.StoneMaxHps[i] = itemJson["STONE_MAX_HP"][i].AsFloat;
			NPC_370_Fox2_Data.StoneCurrentHpAttackRatios[i] = itemJson["STONE_CURRENT_HP_ATTACK_RATIO"][i].AsFloat;
			NPC_370_Fox2_Data.StoneRetreatDistances[i] = itemJson["STONE_RETREAT_DISTANCE"][i].AsFloat;
			NPC_370_Fox2_Data.StoneBeHitIntervalTimes[i] = itemJson["STONE_BE_HIT_INTERVAL_TIME"][i].AsFloat;
			NPC_370_Fox2_Data.PullTimes[i] = itemJson["PULL_TIME"][i].AsFloat;
			NPC_370_Fox2_Data.MinPullScales[i] = itemJson["MIN_PULL_SCALE"][i].AsFloat;
			NPC_370_Fox2_Data.MaxPullScales[i] = itemJson["MAX_PULL_SCALE"][i].AsFloat;
			NPC_370_Fox2_Data.FirePillarAttackValues[i] = itemJson["FIRE_PILLAR_ATTACK_VALUE"][i].AsFloat;
			NPC_370_Fox2_Data.FirePillarRetreatDistances[i] = itemJson["FIRE_PILLAR_RETREAT_DISTANCE"][i].AsFloat;
			NPC_370_Fox2_Data.FirePillarMaxAngles[i] = itemJson["FIRE_PILLAR_MAX_ANGLE"][i].AsFloat;
			NPC_370_Fox2_Data.FirePillarAngleSpeeds[i] = itemJson["FIRE_PILLAR_ANGLE_SPEED"][i].AsFloat;
			NPC_370_Fox2_Data.FirePillarCurrentHpAttackRatios[i] = itemJson["FIRE_PILLAR_CURRENT_HP_ATTACK_RATIO"][i].AsFloat;
			NPC_370_Fox2_Data.FirePillarCenterPowers[i] = itemJson["FIRE_PILLAR_CENTER_POWER"][i].AsFloat;
			NPC_370_Fox2_Data.EarthBurstAttackValues[i] = itemJson["EARTH_BURST_ATTACK_VALUE"][i].AsFloat;
			NPC_370_Fox2_Data.EarthBurstAttackRanges[i] = itemJson["EARTH_BURST_ATTACK_RANGE"][i].AsFloat;
			NPC_370_Fox2_Data.EarthBurstRetreatDistances[i] = itemJson["EARTH_BURST_RETREAT_DISTANCE"][i].AsFloat;
			NPC_370_Fox2_Data.SealMinRadiuses[i] = itemJson["SEAL_MIN_RADIUS"][i].AsFloat;
			NPC_370_Fox2_Data.SealMaxRadiuses[i] = itemJson["SEAL_MAX_RADIUS"][i].AsFloat;
			NPC_370_Fox2_Data.SealShrinkSpeeds[i] = itemJson["SEAL_SHRINK_SPEED"][i].AsFloat;
			NPC_370_Fox2_Data.ImprisonTimes[i] = itemJson["IMPRISON_TIME"][i].AsFloat;
			NPC_370_Fox2_Data.HardSkinDamageReduces[i] = itemJson["HARD_SKIN_DAMAGE_REDUCE"][i].AsFloat;
		}
	}
	
	/// <summary>
	/// Each getter maps lv to a slot with FindLevelIndex and reads that slot. A level between two
	/// thresholds therefore gets the values of the next higher threshold, and a level above the
	/// last threshold gets the last slot.
	/// </summary>
	public static float GetBossHpMax(int lv)
	{
		return NPC_370_Fox2_Data.BossHpMaxValues[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetNearFireAttackValue(int lv)
	{
		return NPC_370_Fox2_Data.NearFireAttackValues[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetSkillClaw1Cd(int lv)
	{
		return NPC_370_Fox2_Data.SkillClaw1Cd[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetSkillClaw1StartCd(int lv)
	{
		return NPC_370_Fox2_Data.SkillClaw1StartCd[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetSkillClaw2Cd(int lv)
	{
		return NPC_370_Fox2_Data.SkillClaw2Cd[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetSkillClaw2StartCd(int lv)
	{
		return NPC_370_Fox2_Data.SkillClaw2StartCd[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetSkillStoneCd(int lv)
	{
		return NPC_370_Fox2_Data.SkillStoneCd[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetSkillStoneStartCd(int lv)
	{
		return NPC_370_Fox2_Data.SkillStoneStartCd[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetSkillFireShockCd(int lv)
	{
		return NPC_370_Fox2_Data.SkillFireShockCd[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetSkillFireShockStartCd(int lv)
	{
		return NPC_370_Fox2_Data.SkillFireShockStartCd[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetSkillFireBallCd(int lv)
	{
		return NPC_370_Fox2_Data.SkillFireBallCd[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetSkillFireBallStartCd(int lv)
	{
		return NPC_370_Fox2_Data.SkillFireBallStartCd[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetSkillFlameCd(int lv)
	{
		return NPC_370_Fox2_Data.SkillFlameCd[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetSkillFlameStartCd(int lv)
	{
		return NPC_370_Fox2_Data.SkillFlameStartCd[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetSkillEarthBurstCd(int lv)
	{
		return NPC_370_Fox2_Data.SkillEarthBurstCd[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetSkillEarthBurstStartCd(int lv)
	{
		return NPC_370_Fox2_Data.SkillEarthBurstStartCd[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetSkillSealCd(int lv)
	{
		return NPC_370_Fox2_Data.SkillSealCd[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetSkillSealStartCd(int lv)
	{
		return NPC_370_Fox2_Data.SkillSealStartCd[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetClawAttackValue(int lv)
	{
		return NPC_370_Fox2_Data.ClawAttackValues[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetClawAttackRange(int lv)
	{
		return NPC_370_Fox2_Data.ClawAttackRanges[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetClawRetreatDistance(int lv)
	{
		return NPC_370_Fox2_Data.ClawRetreatDistances[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetFireBallAttackValue(int lv)
	{
		return NPC_370_Fox2_Data.FireBallAttackValues[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	/// <summary>
	/// The stored value is returned unchanged, with no clamping or scaling here, so any limits on
	/// it come from the data or the caller.
	/// </summary>
	public static float GetFireBallMaxHpAttackRatio(int lv)
	{
		return NPC_370_Fox2_Data.FireBallMaxHpAttackRatios[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetFireBallSpeed(int lv)
	{
		return NPC_370_Fox2_Data.FireBallSpeeds[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetFireBallAttackRange(int lv)
	{
		return NPC_370_Fox2_Data.FireBallAttackRanges[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetFireBallTime(int lv)
	{
		return NPC_370_Fox2_Data.FireBallTimes[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetFireBlastAttackValue(int lv)
	{
		return NPC_370_Fox2_Data.FireBlastAttackValues[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetFireBlastAttackRange(int lv)
	{
		return NPC_370_Fox2_Data.FireBlastAttackRanges[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetFireBlastRetreatDistance(int lv)
	{
		return NPC_370_Fox2_Data.FireBlastRetreatDistances[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetStoneExistTime(int lv)
	{
		return NPC_370_Fox2_Data.StoneExistTimes[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetStoneAttackValue(int lv)
	{
		return NPC_370_Fox2_Data.StoneAttackValues[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetStoneMaxHp(int lv)
	{
		return NPC_370_Fox2_Data.StoneMaxHps[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetStoneCurrentHpAttackRatio(int lv)
	{
		return NPC_370_Fox2_Data.StoneCurrentHpAttackRatios[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetStoneRetreatDistance(int lv)
	{
		return NPC_370_Fox2_Data.StoneRetreatDistances[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetStoneBeHitIntervalTime(int lv)
	{
		return NPC_370_Fox2_Data.StoneBeHitIntervalTimes[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	/// <summary>
	/// Like the other getters, this reads PULL_TIME at the slot FindLevelIndex picks. The same lv
	/// always gives the same slot across every table.
	/// </summary>
	public static float GetPullTime(int lv)
	{
		return NPC_370_Fox2_Data.PullTimes[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetMinPullScale(int lv)
	{
		return NPC_370_Fox2_Data.MinPullScales[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetMaxPullScale(int lv)
	{
		return NPC_370_Fox2_Data.MaxPullScales[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetFirePillarAttackValue(int lv)
	{
		return NPC_370_Fox2_Data.FirePillarAttackValues[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetFirePillarRetreatDistance(int lv)
	{
		return NPC_370_Fox2_Data.FirePillarRetreatDistances[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetFirePillarMaxAngle(int lv)
	{
		return NPC_370_Fox2_Data.FirePillarMaxAngles[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetFirePillarAngleSpeed(int lv)
	{
		return NPC_370_Fox2_Data.FirePillarAngleSpeeds[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetFirePillarCurrentHpAttackRatio(int lv)
	{
		return NPC_370_Fox2_Data.FirePillarCurrentHpAttackRatios[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetFirePillarCenterPower(int lv)
	{
		return NPC_370_Fox2_Data.FirePillarCenterPowers[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetEarthBurstAttackValue(int lv)
	{
		return NPC_370_Fox2_Data.EarthBurstAttackValues[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetEarthBurstAttackRange(int lv)
	{
		return NPC_370_Fox2_Data.EarthBurstAttackRanges[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetEarthBurstRetreatDistance(int lv)
	{
		return NPC_370_Fox2_Data.EarthBurstRetreatDistances[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetSealMinRadius(int lv)
	{
		return NPC_370_Fox2_Data.SealMinRadiuses[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetSealMaxRadius(int lv)
	{
		return NPC_370_Fox2_Data.SealMaxRadiuses[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetSealShrinkSpeed(int lv)
	{
		return NPC_370_Fox2_Data.SealShrinkSpeeds[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetImprisonTime(int lv)
	{
		return NPC_370_Fox2_Data.ImprisonTimes[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	public static float GetHardSkinDamageReduce(int lv)
	{
		return NPC_370_Fox2_Data.HardSkinDamageReduces[NPC_370_Fox2_Data.FindLevelIndex(lv)];
	}
	
	/// <summary>
	/// Performs a linear scan for the first threshold that is at least lv. Example with
	/// BossHardLevels [10, 20, 30]: lv 5 or 10 gives 0, lv 15 gives 1, and lv 35 matches nothing
	/// and falls through to 2. If the thresholds are out of ascending order, the first match wins
	/// rather than the closest.
	/// </summary>
	public static int FindLevelIndex(int lv)
	{
		int n; n = default(int);
		for(n = 0; (n < NPC_370_Fox2_Data.BossHardLevels.length); (n)++)
		{
			if ((lv <= NPC_370_Fox2_Data.BossHardLevels[n]))
			{
				return n;
			}
			
		}
		
		// Levels above every threshold clamp to the last slot. If BossHardLevels is empty, the
		// result is -1.
		return (NPC_370_Fox2_Data.BossHardLevels.length - 1);
	}
	
	/// <summary>
	/// Indexed by each entry's position in the JSON given to LoadIterateInfo, not by level. Nothing
	/// in this class links it to FindLevelIndex.
	/// </summary>
	public static List<EarthBurstIterateInfo>[] IterateInfos;
	
	/// <summary>
	/// Holds the level thresholds searched by FindLevelIndex. Its length sets the index range
	/// shared by every other SafeList below.
	/// </summary>
	public static SafeList<int> BossHardLevels;
	
	/// <summary>
	/// Each field from here on holds one value per level slot. LoadLevelParams fills them in step
	/// with BossHardLevels, and each is read through its matching getter.
	/// </summary>
	public static SafeList<float> BossHpMaxValues;
	public static SafeList<float> NearFireAttackValues;
	
	/// <summary>
	/// Each skill has a Cd table and a StartCd table loaded from separate JSON keys, so the two can
	/// differ at every level.
	/// </summary>
	public static SafeList<float> SkillClaw1Cd;
	public static SafeList<float> SkillClaw1StartCd;
	public static SafeList<float> SkillClaw2Cd;
	public static SafeList<float> SkillClaw2StartCd;
	public static SafeList<float> SkillStoneCd;
	public static SafeList<float> SkillStoneStartCd;
	public static SafeList<float> SkillFireShockCd;
	public static SafeList<float> SkillFireShockStartCd;
	public static SafeList<float> SkillFireBallCd;
	public static SafeList<float> SkillFireBallStartCd;
	public static SafeList<float> SkillFlameCd;
	public static SafeList<float> SkillFlameStartCd;
	public static SafeList<float> SkillEarthBurstCd;
	public static SafeList<float> SkillEarthBurstStartCd;
	public static SafeList<float> SkillSealCd;
	public static SafeList<float> SkillSealStartCd;
	
	/// <summary>
	/// The attack, range, retreat and timing tables below are separate lists. Adding a parameter
	/// needs a field, an allocation and a fill line in LoadLevelParams, plus a getter, all kept at
	/// the same length.
	/// </summary>
	public static SafeList<float> ClawAttackValues;
	public static SafeList<float> ClawAttackRanges;
	public static SafeList<float> ClawRetreatDistances;
	public static SafeList<float> FireBallAttackValues;
	public static SafeList<float> FireBallMaxHpAttackRatios;
	public static SafeList<float> FireBallSpeeds;
	public static SafeList<float> FireBallAttackRanges;
	public static SafeList<float> FireBallTimes;
	public static SafeList<float> FireBlastAttackValues;
	public static SafeList<float> FireBlastAttackRanges;
	public static SafeList<float> FireBlastRetreatDistances;
	public static SafeList<float> StoneExistTimes;
	public static SafeList<float> StoneAttackValues;
	public static SafeList<float> StoneMaxHps;
	public static SafeList<float> StoneCurrentHpAttackRatios;
	public static SafeList<float> StoneRetreatDistances;
	public static SafeList<float> StoneBeHitIntervalTimes;
	public static SafeList<float> PullTimes;
	public static SafeList<float> MinPullScales;
	public static SafeList<float> MaxPullScales;
	public static SafeList<float> FirePillarAttackValues;
	public static SafeList<float> FirePillarRetreatDistances;
	public static SafeList<float> FirePillarMaxAngles;
	public static SafeList<float> FirePillarAngleSpeeds;
	public static SafeList<float> FirePillarCurrentHpAttackRatios;
	public static SafeList<float> FirePillarCenterPowers;
	public static SafeList<float> EarthBurstAttackValues;
	public static SafeList<float> EarthBurstAttackRanges;
	public static SafeList<float> EarthBurstRetreatDistances;
	public static SafeList<float> SealMinRadiuses;
	public static SafeList<float> SealMaxRadiuses;
	public static SafeList<float> SealShrinkSpeeds;
	public static SafeList<float> ImprisonTimes;
	public static SafeList<float> HardSkinDamageReduces;
}
