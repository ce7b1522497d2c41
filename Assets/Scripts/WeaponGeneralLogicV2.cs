/*
 * Reads the weapon table at DataPath once in Init and spreads it over static columns, each indexed
 * by table row from 1 to WeaponCount. The getters then answer lookups from those columns. Init
 * must run before any getter. The getters index the columns directly with their id argument, so
 * that id must be a row index in that range. Level-scaled values combine a base column and a
 * growth column through Scaled, vector columns are parsed from comma-separated text by Vec2 and
 * Vec3, and the skill columns come from the table's ReadSkills.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Holds the weapon table as static columns, one row per weapon meta ID (1 to WeaponCount, index 0
/// unused). The first line of the data names the columns.
/// </summary>
[Serializable]
public class WeaponGeneralLogicV2
{
	/// <summary>
	/// Resource path handed to GeneralLogicTable in Init; changing it takes effect only on the next
	/// call to Init.
	/// </summary>
	[NonSerialized]
	public static string DataPath = "Data/WeaponData";

	/// <summary>
	/// Cap used by GetWeaponStarAddition, and the star count used by getStarMaxRewardSkillName:
	/// with a StarRatios value of 0.1, star 7 yields 0.1 * 5 = 0.5.
	/// </summary>
	[NonSerialized]
	public static int MaxStar = 5;

	/// <summary>
	/// Set from the table's row count in Init. Every column built there has WeaponCount + 1 slots,
	/// so a row number is its own index.
	/// </summary>
	[NonSerialized]
	public static int WeaponCount;

	/// <summary>
	/// The meta IDs in table order from index 1; index 0 is unused like in the other columns.
	/// </summary>
	[NonSerialized]
	public static int[] weaponIDArray;

	[NonSerialized]
	public static string[] weaponIdToBaseType;

	[NonSerialized]
	public static string[] WeaponKinds, kxk, ElementTypeNames;

	[NonSerialized]
	public static string[] ItemNames, kxm, WeaponModelNames;

	[NonSerialized]
	public static string[] BULLET_MOD_NAME_LIST, ShotEffectNames, attackMethod, weaponPropPossives, StarKeys;

	[NonSerialized]
	public static string[] StandbyAnimations;

	[NonSerialized]
	public static string[] RunAnimations;

	[NonSerialized]
	public static string[] StandbyShootAnimations;

	[NonSerialized]
	public static string[] RunShootAnimations;

	[NonSerialized]
	public static string[] StandbyShootOnceAnimations, StandbyShootForRunAnimations;

	[NonSerialized]
	public static string[] StandbyHoldAnimations;

	[NonSerialized]
	public static string[] StandbyDropAnimations;

	[NonSerialized]
	public static string[] StandbyHitAnimations;

	[NonSerialized]
	public static string[] RunHitAnimations;

	[NonSerialized]
	public static string[] StandbyReadyWeaponAnimations;

	[NonSerialized]
	public static string[] RunReadyWeaponAnimations;

	[NonSerialized]
	public static string[] StandbyLoadAnimations, RunLoadAnimations, kzp;

	/// <summary>
	/// Rarities and FinalRarities are both read from the "rarity" column, so they hold the same
	/// values right after Init.
	/// </summary>
	[NonSerialized]
	public static SafeList<int> WeaponTypes, kxo, kxp, kxd, kxc, kxb, kxn, kxq, kxa, kzx, kyb, kyx, Rarities, FinalRarities;

	[NonSerialized]
	public static SafeList<int> ShootFanAngles, ShootLineNums, BulletRotateSpeeds;

	[NonSerialized]
	public static SafeList<int> BulletHitGroundLimits;

	[NonSerialized]
	public static SafeList<int> SkillCounts;

	/// <summary>
	/// Each Base column is read only together with the Growth column of the same name, by the
	/// level-scaled getters further down.
	/// </summary>
	[NonSerialized]
	public static SafeList<float> AttackBase, AttackGrowth, RateBase, RateGrowth, AmmoBase, AmmoGrowth, ReloadBase, ReloadGrowth;

	[NonSerialized]
	public static SafeList<float> DurationBase, DurationGrowth, PowerBase, PowerGrowth, SynergyBase, SynergyGrowth, StarRatios;

	[NonSerialized]
	public static SafeList<float> AttackRadii, BulletSpeeds, AttackMins;

	[NonSerialized]
	public static SafeList<float> CriticalRates;

	[NonSerialized]
	public static SafeList<float> MaxMissRates;

	[NonSerialized]
	public static SafeList<float> ShootRandAngles;

	[NonSerialized]
	public static SafeList<float> ShootFreezeTimes, AttackTriggerTimes, AttackHalfDegrees, AttackInnerFactors, RetreatDistances, RetreatUpRatios, RetreatMins;

	[NonSerialized]
	public static SafeList<float> BladeHeights, WEAPON_HIT_RANGE, AccurateHitRanges, kyi;

	[NonSerialized]
	public static SafeList<float> BASE_INACCURACY, BASE_INACCURACY_NO_MOVE, INACCURACY_PER_SECOND, MAX_INACCURACY, CUT_TIME, DIR, EPL;

	[NonSerialized]
	public static SafeList<float> MinWarpages, MaxWarpages, GrenadeWarpages;

	/// <summary>
	/// Filled by Vec3 from the "posShift" text column, one x,y,z triple per weapon.
	/// </summary>
	[NonSerialized]
	public static Vector3[] BulletInitPositionShifts;

	[NonSerialized]
	public static Vector2[] BulletInitSpeedXRanges;

	[NonSerialized]
	public static Vector2[] BulletInitSpeedYRanges;

	[NonSerialized]
	public static Vector2[] BulletInitSpeedZRanges;

	[NonSerialized]
	public static Vector2[] BulletInitScaleRanges;

	/// <summary>
	/// One row of skill IDs per weapon, from ReadSkills. GetSkillNames reads only the first
	/// SkillCounts[id] entries of a row, while GetWeaponConfig copies the whole row.
	/// </summary>
	[NonSerialized]
	public static int[][] SkillIds;

	[NonSerialized]
	public static List<int>[] SPECIAL_ATTRIBUTES;

	/// <summary>
	/// Filled by ReadSkills together with SkillIds, SkillCounts and SPECIAL_ATTRIBUTES.
	/// </summary>
	[NonSerialized]
	public static float[][][] kyw;

	/// <summary>
	/// Reads the table. Counting stops at the first empty line, like the other tables.
	/// </summary>
	public static void Init()
	{
		// Building the table reads the data; everything below depends on its row count and its
		// columns.
		GeneralLogicTable table = new GeneralLogicTable(DataPath);
		WeaponCount = table.Count;
		// Index 0 stays 0, so the rows start at 1 and match the table's numbering.
		weaponIDArray = new int[WeaponCount + 1];
		// Keeps each row's ID from the table, so a row index can be mapped to its meta ID; the
		// getters themselves take row indices.
		for (int i = 1; i <= WeaponCount; i++) weaponIDArray[i] = table.Id(i);

		// Vec2, Vec3 and the getters read the string columns from index 1, the same as
		// weaponIDArray.
		weaponIdToBaseType = table.Str("baseType");
		WeaponKinds = table.Str("kind");
		kxk = table.Str("subKind");
		ElementTypeNames = table.Str("element");
		ItemNames = table.Str("itemName");
		kxm = table.Str("arrow");
		WeaponModelNames = table.Str("model");
		BULLET_MOD_NAME_LIST = table.Str("bullet");
		ShotEffectNames = table.Str("shotEffect");
		attackMethod = table.Str("attackMethod");
		weaponPropPossives = table.Str("propPossive");
		StarKeys = table.Str("starKey");
		StandbyAnimations = table.Str("standby");
		RunAnimations = table.Str("run");
		StandbyShootAnimations = table.Str("standbyShoot");
		RunShootAnimations = table.Str("runShoot");
		StandbyShootOnceAnimations = table.Str("standbyShootOnce");
		StandbyShootForRunAnimations = table.Str("standbyShootForRun");
		StandbyHoldAnimations = table.Str("standbyHold");
		StandbyDropAnimations = table.Str("standbyDrop");
		StandbyHitAnimations = table.Str("standbyHit");
		RunHitAnimations = table.Str("runHit");
		StandbyReadyWeaponAnimations = table.Str("standbyReady");
		RunReadyWeaponAnimations = table.Str("runReady");
		StandbyLoadAnimations = table.Str("standbyLoad");
		RunLoadAnimations = table.Str("runLoad");
		kzp = table.Str("line");

		WeaponTypes = table.Int("group");
		kxo = table.Int("nameText");
		kxp = table.Int("sort");
		kxd = table.Int("expTable");
		kxc = table.Int("maxLevel");
		kxb = table.Int("stat1");
		kxn = table.Int("stat2");
		kxq = table.Int("stat3");
		kxa = table.Int("stat4");
		kzx = table.Int("extra");
		kyb = table.Int("dmgMul");
		kyx = table.Int("weight");
		Rarities = table.Int("rarity");
		FinalRarities = table.Int("rarity");
		ShootFanAngles = table.Int("fanAngle");
		ShootLineNums = table.Int("lineNum");
		BulletRotateSpeeds = table.Int("rotateSpeed");
		BulletHitGroundLimits = table.Int("groundLimit");

		AttackBase = table.Float("atkBase");
		AttackGrowth = table.Float("atkGrow");
		RateBase = table.Float("rateBase");
		RateGrowth = table.Float("rateGrow");
		AmmoBase = table.Float("ammoBase");
		AmmoGrowth = table.Float("ammoGrow");
		ReloadBase = table.Float("reloadBase");
		ReloadGrowth = table.Float("reloadGrow");
		DurationBase = table.Float("durBase");
		DurationGrowth = table.Float("durGrow");
		PowerBase = table.Float("powerBase");
		PowerGrowth = table.Float("powerGrow");
		SynergyBase = table.Float("synergyBase");
		SynergyGrowth = table.Float("synergyGrow");
		StarRatios = table.Float("starRatio");
		AttackRadii = table.Float("radius");
		BulletSpeeds = table.Float("speed");
		CriticalRates = table.Float("crit");
		MaxMissRates = table.Float("miss");
		ShootRandAngles = table.Float("randAngle");
		ShootFreezeTimes = table.Float("freeze");
		AttackTriggerTimes = table.Float("trigger");
		AttackHalfDegrees = table.Float("halfDeg");
		AttackInnerFactors = table.Float("inner");
		RetreatDistances = table.Float("retreat");
		RetreatUpRatios = table.Float("retreatUp");
		RetreatMins = table.Float("retreatMin");
		BladeHeights = table.Float("bladeHeight");
		WEAPON_HIT_RANGE = table.Float("hitRange");
		AccurateHitRanges = table.Float("accurate");
		kyi = table.Float("charge");
		AttackMins = table.Float("attackMin");
		BASE_INACCURACY = table.Float("baseInacc");
		BASE_INACCURACY_NO_MOVE = table.Float("baseInaccNoMove");
		INACCURACY_PER_SECOND = table.Float("inaccPerSec");
		MAX_INACCURACY = table.Float("maxInacc");
		CUT_TIME = table.Float("cutTime");
		DIR = table.Float("dir");
		EPL = table.Float("epl");
		MinWarpages = table.Float("warpMin");
		MaxWarpages = table.Float("warpMax");
		GrenadeWarpages = table.Float("warpGrenade");

		// Vec2 and Vec3 size their results by WeaponCount, so these calls must stay after
		// WeaponCount is set at the top of Init.
		BulletInitPositionShifts = Vec3(table.Str("posShift"));
		BulletInitSpeedXRanges = Vec2(table.Str("spdX"));
		BulletInitSpeedYRanges = Vec2(table.Str("spdY"));
		BulletInitSpeedZRanges = Vec2(table.Str("spdZ"));
		BulletInitScaleRanges = Vec2(table.Str("scale"));
		// ReadSkills fills SkillIds, kyw, SkillCounts and SPECIAL_ATTRIBUTES through its out
		// parameters.
		table.ReadSkills(out SkillIds, out kyw, out SkillCounts, out SPECIAL_ATTRIBUTES);
	}

	private static Vector2[] Vec2(string[] s)
	{
		Vector2[] r = new Vector2[WeaponCount + 1];
		for (int i = 1; i <= WeaponCount; i++)
		{
			// Splits the cell on commas, so "0.5,1.5" gives (0.5, 1.5). Parts past the second are
			// ignored, and a cell with fewer than two parts makes p[1] out of range, so Init
			// throws.
			string[] p = s[i].Split(',');
			r[i] = new Vector2(UnityBuiltins.parseFloat(p[0]), UnityBuiltins.parseFloat(p[1]));
		}
		return r;
	}

	private static Vector3[] Vec3(string[] s)
	{
		Vector3[] r = new Vector3[WeaponCount + 1];
		for (int i = 1; i <= WeaponCount; i++)
		{
			string[] p = s[i].Split(',');
			// Works like Vec2 with a third part: "0,1.2,-0.3" gives (0, 1.2, -0.3). Each cell
			// needs at least three parts.
			r[i] = new Vector3(UnityBuiltins.parseFloat(p[0]), UnityBuiltins.parseFloat(p[1]), UnityBuiltins.parseFloat(p[2]));
		}
		return r;
	}

	/// <summary>
	/// Level-scaled values: the base at level 1 plus the growth for each level above it.
	/// </summary>
	private static float Scaled(SafeList<float> b, SafeList<float> g, int id, int level) => b[id] + (level - 1) * g[id];

	/// <summary>Shots or swings per second at the given level.</summary>
	public static float GetAttackSpeedPerSecond(int id, int level) => Scaled(RateBase, RateGrowth, id, level);

	/// <summary>Damage of one hit at the given level, truncated.</summary>
	public static int GetAttackValue(int id, int level) => (int)Scaled(AttackBase, AttackGrowth, id, level);

	/// <summary>Magazine size at the given level, truncated.</summary>
	public static int GetMaxBulletsNumber(int id, int level) => (int)Scaled(AmmoBase, AmmoGrowth, id, level);

	/// <summary>Reload time in seconds of a placed weapon, rounded to one decimal.</summary>
	public static float lad(int id, int level) => Mathf.Round(Scaled(ReloadBase, ReloadGrowth, id, level) * 10) / 10;

	/// <summary>Lifetime in seconds of a placed weapon, rounded to one decimal.</summary>
	public static float lae(int id, int level) => Mathf.Round(Scaled(DurationBase, DurationGrowth, id, level) * 10) / 10;

	/// <summary>
	/// Synergy at the given level, neither rounded nor truncated: base 2 and growth 0.5 at level 3
	/// give 2 + 2 * 0.5 = 3.
	/// </summary>
	public static float laa(int id, int level) => Scaled(SynergyBase, SynergyGrowth, id, level);

	/// <summary>Sell price at the given level, truncated.</summary>
	public static int kzz(int id, int level) => (int)Scaled(PowerBase, PowerGrowth, id, level);

	/// <summary>The names of the weapon's skills, in slot order.</summary>
	public static string[] GetSkillNames(int id)
	{
		// The result is sized by SkillCounts rather than by the length of the SkillIds row, so
		// SkillCounts[id] must not exceed that row's length.
		string[] r = new string[SkillCounts[id]];
		// Each name is looked up by skill ID through EquipmentGeneralLogicData, and the slot order
		// is kept.
		for (int i = 0; i < r.Length; i++) r[i] = EquipmentGeneralLogicData.GetSkillName(SkillIds[id][i]);
		return r;
	}

	/// <summary>The skill IDs that a weapon state is built with.</summary>
	public static int[] GetWeaponConfig(int id) => (int[])SkillIds[id].Clone();

	/// <summary>
	/// The level argument is not used; the warpage columns hold one value per weapon for all
	/// levels.
	/// </summary>
	public static float getMinWarpage(int id, int level) => MinWarpages[id];
	public static float getMaxWarpage(int id, int level) => MaxWarpages[id];
	public static float getGrenadeWarpage(int id, int level) => GrenadeWarpages[id];

	/// <summary>
	/// Plain array lookups by row. An id past WeaponCount throws, and row 0 holds no data.
	/// </summary>
	public static string getStandby_Ani(int id) => StandbyAnimations[id];
	public static string getRun_Ani(int id) => RunAnimations[id];
	public static string getStandby_Shoot(int id) => StandbyShootAnimations[id];
	public static string getStandby_Load(int id) => StandbyLoadAnimations[id];
	public static string getRun_Load(int id) => RunLoadAnimations[id];
	public static string getStandby_Hit(int id) => StandbyHitAnimations[id];
	public static string getRun_Hit(int id) => RunHitAnimations[id];
	public static string getStandby_ReadyWeapon(int id) => StandbyReadyWeaponAnimations[id];
	public static string getRun_ReadyWeapon(int id) => RunReadyWeaponAnimations[id];
	/// <summary>
	/// The same name for every weapon; no column backs it.
	/// </summary>
	public static string getDie_Ani() => "die";
	public static float getShoot_Freeze_Time(int id) => ShootFreezeTimes[id];
	public static float getCriticalRate(int id) => CriticalRates[id];
	public static float getMax_Miss_Rate(int id) => MaxMissRates[id];
	public static float getShootRandAngle(int id) => ShootRandAngles[id];
	public static float getSpeed_X(int id) => BulletSpeeds[id];
	public static float getAttack_Radius(int id) => AttackRadii[id];
	public static float getATTACK_MIN(int id) => AttackMins[id];
	public static float getRETREAT_MAX(int id) => RetreatDistances[id];
	public static float getRETREAT_MIN(int id) => RetreatMins[id];

	/// <summary>
	/// The value a star raises: "damage" or "ammo".
	/// </summary>
	public static string GetWeaponPropCharacter(int id) => StarKeys[id];

	/// <summary>
	/// The bonus ratio of the star value at the given star count; stars above MaxStar count as
	/// MaxStar.
	/// </summary>
	public static float GetWeaponStarAddition(int id, int star) => StarRatios[id] * Mathf.Min(star, MaxStar);
	/// <summary>
	/// The bonus at the capped star count, StarRatios[id] * MaxStar: for example, 0.08 * 5 = 0.4.
	/// </summary>
	public static float getStarMaxRewardSkillName(int id) => GetWeaponStarAddition(id, MaxStar);
}
