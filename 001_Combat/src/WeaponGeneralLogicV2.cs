using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Holds the weapon table as static columns, one row per weapon meta ID (1 to WeaponCount, index 0
/// unused). The first line of the data names the columns; several callers read the same column
/// under their own name, so those names share one array.
/// </summary>
[Serializable]
public class WeaponGeneralLogicV2
{
	[NonSerialized]
	public static string DataPath = "Data/WeaponData";

	[NonSerialized]
	public static int MaxStar = 5;

	[NonSerialized]
	public static int WeaponCount;

	[NonSerialized]
	public static int WeaponGain;

	/// <summary>
	/// The meta IDs in table order from index 1; index 0 is unused like in the other columns.
	/// </summary>
	[NonSerialized]
	public static int[] weaponIDArray;

	[NonSerialized]
	public static string[] WeaponIds, weaponIdToBaseType, TEXTURE_NAME_MAP, WeaponNames, kxj, BASE_TYPES, prototype, SPECIAL_ATTRIBUTE_TAGS;

	[NonSerialized]
	public static string[] kxi, WeaponKinds, WeaponTypeNames, WEAPON_TYPES, kxk, ElementTypeNames;

	[NonSerialized]
	public static string[] ItemNames, primaryWeaponTypeList, DYNAMIC_WEAPON_NAME, kxm, WEAPON_EFFECT, WeaponModelNames;

	[NonSerialized]
	public static string[] BulletMods, BULLET_MOD_NAME_LIST, WEAPON_BULLET_MODEL, ShotEffectNames, attackMethod, weaponPropPossives, StarKeys;

	[NonSerialized]
	public static string[] StandbyAnimations, STANDBY_ANI, STANDBY_ANI_LIST, STATE_ANIMATION_STANDBY, kzc;

	[NonSerialized]
	public static string[] RunAnimations, RUN_ANI, RUN_ANI_LIST, STATE_ANIMATION_RUN, kzd;

	[NonSerialized]
	public static string[] StandbyShootAnimations, STANDBY_SHOOT, STANDBY_SHOOT_LIST, STATE_STANDBY_SHOOT_ANIMATION, kzf;

	[NonSerialized]
	public static string[] RunShootAnimations, RUN_SHOOT, RUN_SHOOT_LIST, STATE_RUN_SHOOT_ANIMATION;

	[NonSerialized]
	public static string[] StandbyShootOnceAnimations, STATE_STANDBY_SHOOT_ONCE_ANIMATION, StandbyShootForRunAnimations;

	[NonSerialized]
	public static string[] StandbyHoldAnimations, STANDBY_HOLD_LIST, STATE_STANDBY_HOLD_ANIMATION, kzi;

	[NonSerialized]
	public static string[] StandbyDropAnimations, STANDBY_DROP_LIST, STATE_STANDBY_DROP_ANIMATION;

	[NonSerialized]
	public static string[] StandbyHitAnimations, STANDBY_HIT, STANDBY_HIT_LIST, STATE_STANDBY_HIT_ANIMATION, kzk;

	[NonSerialized]
	public static string[] RunHitAnimations, RUN_HIT, RUN_HIT_LIST, STATE_RUN_HIT_ANIMATION, kzm;

	[NonSerialized]
	public static string[] StandbyReadyAnimations, StandbyReadyWeaponAnimations, STANDBY_READY_WEAPON, STANDBY_READY_WEAPON_LIST, STATE_READY_WEAPON_ANIMATION, kzb;

	[NonSerialized]
	public static string[] RunReadyAnimations, RunReadyWeaponAnimations, RUN_READY_WEAPON, RUN_READY_WEAPON_LIST, STATE_RUN_READY_WEAPON_ANIMATION, kzo;

	[NonSerialized]
	public static string[] StandbyLoadAnimations, RunLoadAnimations, kzp;

	[NonSerialized]
	public static SafeList<int> WeaponTypes, kxo, kxp, kxd, kxc, kxb, kxn, kxq, kxa, kzx, kyb, kyx, Rarities, FinalRarities;

	[NonSerialized]
	public static SafeList<int> ShootFanAngles, ShootLineNums, BulletRotateSpeeds, BULLET_ROTATE_SPEED, BULLET_ROTATE_SPEED_LIST, kzv;

	[NonSerialized]
	public static SafeList<int> BulletHitGroundLimits, BULLET_HIT_GROUND_LIMITED, BULLET_HIT_GROUND_LIMITED_LIST, kzw;

	[NonSerialized]
	public static SafeList<int> kyu, SkillCounts, skillAmount;

	[NonSerialized]
	public static SafeList<float> AttackBase, AttackGrowth, RateBase, RateGrowth, AmmoBase, AmmoGrowth, ReloadBase, ReloadGrowth;

	[NonSerialized]
	public static SafeList<float> DurationBase, DurationGrowth, PowerBase, PowerGrowth, SynergyBase, SynergyGrowth, StarRatios;

	[NonSerialized]
	public static SafeList<float> AttackRadii, ACTIVE_RANGE_LIST, BulletSpeeds, AttackMins;

	[NonSerialized]
	public static SafeList<float> CriticalRates, CRITICAL_RATE, CRITICAL_RATE_LIST, WEAPON_CRITICAL_TIME, kxx;

	[NonSerialized]
	public static SafeList<float> MaxMissRates, MAX_MISS_RATE, MAX_MISS_RATE_LIST, kxy;

	[NonSerialized]
	public static SafeList<float> ShootRandAngles, SHOOT_RAND_ANGLE, MAX_SHOOT_RAND_ANGLE_LIST, WEAPON_AIM_RADIAN, kxz;

	[NonSerialized]
	public static SafeList<float> ShootFreezeTimes, AttackTriggerTimes, AttackHalfDegrees, AttackInnerFactors, RetreatDistances, RetreatUpRatios, RetreatMins;

	[NonSerialized]
	public static SafeList<float> BladeHeights, WEAPON_HIT_RANGE, AccurateHitRanges, kyi;

	[NonSerialized]
	public static SafeList<float> BASE_INACCURACY, BASE_INACCURACY_NO_MOVE, INACCURACY_PER_SECOND, MAX_INACCURACY, CUT_TIME, DIR, EPL;

	[NonSerialized]
	public static SafeList<float> MinWarpages, MaxWarpages, GrenadeWarpages;

	[NonSerialized]
	public static Vector3[] BulletInitPositionShifts, BULLET_INIT_POSITION_SHIFT, BULLET_INIT_POSITION_SHIFT_LIST, kzq;

	[NonSerialized]
	public static Vector2[] BulletInitSpeedXRanges, BULLET_INIT_SPEED_X_RANGE, BULLET_INIT_SPEED_X_RANGE_LIST, kzr;

	[NonSerialized]
	public static Vector2[] BulletInitSpeedYRanges, BULLET_INIT_SPEED_Y_RANGE, BULLET_INIT_SPEED_Y_RANGE_LIST, kzs;

	[NonSerialized]
	public static Vector2[] BulletInitSpeedZRanges, BULLET_INIT_SPEED_Z_RANGE, BULLET_INIT_SPEED_Z_RANGE_LIST, kzt;

	[NonSerialized]
	public static Vector2[] BulletInitScaleRanges, BULLET_INIT_SCALE_RANGE, BULLET_INIT_SCALE_RANGE_LIST, kzu;

	[NonSerialized]
	public static int[][] kyv, SkillIds, skillIds;

	[NonSerialized]
	public static List<int>[] SPECIAL_ATTRIBUTES;

	[NonSerialized]
	public static float[][][] kyw;

	[NonSerialized]
	private static string[] _header;

	[NonSerialized]
	private static string[][] _rows;

	/// <summary>
	/// Reads the table. Counting stops at the first empty line, like the other tables.
	/// </summary>
	public static void Init()
	{
		TextAsset data = AssetBundleData.LoadAsset(DataPath) as TextAsset;
		string[] lines = data.text.Split(new char[] { GlobalVars.NewlineToken[0] });
		int i = 0;
		while (i < lines.Length && lines[i].Trim(GlobalVars.CarriageReturnToken[0]).Length > 0) i++;
		WeaponCount = i - 1;
		WeaponGain = WeaponCount;
		_header = lines[0].Trim(GlobalVars.CarriageReturnToken[0]).Split(new char[] { GlobalVars.TabToken[0] });
		_rows = new string[WeaponCount + 1][];
		weaponIDArray = new int[WeaponCount + 1];
		for (i = 1; i <= WeaponCount; i++)
		{
			_rows[i] = lines[i].Trim(GlobalVars.CarriageReturnToken[0]).Split(new char[] { GlobalVars.TabToken[0] });
			weaponIDArray[i] = UnityBuiltins.parseInt(_rows[i][0]);
		}

		WeaponIds = weaponIdToBaseType = TEXTURE_NAME_MAP = WeaponNames = kxj = BASE_TYPES = prototype = Str("baseType");
		kxi = WeaponKinds = WeaponTypeNames = WEAPON_TYPES = Str("kind");
		kxk = Str("subKind");
		ElementTypeNames = Str("element");
		ItemNames = primaryWeaponTypeList = DYNAMIC_WEAPON_NAME = WEAPON_EFFECT = SPECIAL_ATTRIBUTE_TAGS = Str("itemName");
		kxm = Str("arrow");
		WeaponModelNames = Str("model");
		BulletMods = BULLET_MOD_NAME_LIST = WEAPON_BULLET_MODEL = Str("bullet");
		ShotEffectNames = Str("shotEffect");
		attackMethod = Str("attackMethod");
		weaponPropPossives = Str("propPossive");
		StarKeys = Str("starKey");
		StandbyAnimations = STANDBY_ANI = STANDBY_ANI_LIST = STATE_ANIMATION_STANDBY = kzc = Str("standby");
		RunAnimations = RUN_ANI = RUN_ANI_LIST = STATE_ANIMATION_RUN = kzd = Str("run");
		StandbyShootAnimations = STANDBY_SHOOT = STANDBY_SHOOT_LIST = STATE_STANDBY_SHOOT_ANIMATION = kzf = Str("standbyShoot");
		RunShootAnimations = RUN_SHOOT = RUN_SHOOT_LIST = STATE_RUN_SHOOT_ANIMATION = Str("runShoot");
		StandbyShootOnceAnimations = STATE_STANDBY_SHOOT_ONCE_ANIMATION = Str("standbyShootOnce");
		StandbyShootForRunAnimations = Str("standbyShootForRun");
		StandbyHoldAnimations = STANDBY_HOLD_LIST = STATE_STANDBY_HOLD_ANIMATION = kzi = Str("standbyHold");
		StandbyDropAnimations = STANDBY_DROP_LIST = STATE_STANDBY_DROP_ANIMATION = Str("standbyDrop");
		StandbyHitAnimations = STANDBY_HIT = STANDBY_HIT_LIST = STATE_STANDBY_HIT_ANIMATION = kzk = Str("standbyHit");
		RunHitAnimations = RUN_HIT = RUN_HIT_LIST = STATE_RUN_HIT_ANIMATION = kzm = Str("runHit");
		StandbyReadyAnimations = StandbyReadyWeaponAnimations = STANDBY_READY_WEAPON = STANDBY_READY_WEAPON_LIST = STATE_READY_WEAPON_ANIMATION = kzb = Str("standbyReady");
		RunReadyAnimations = RunReadyWeaponAnimations = RUN_READY_WEAPON = RUN_READY_WEAPON_LIST = STATE_RUN_READY_WEAPON_ANIMATION = kzo = Str("runReady");
		StandbyLoadAnimations = Str("standbyLoad");
		RunLoadAnimations = Str("runLoad");
		kzp = Str("line");

		WeaponTypes = Int("group");
		kxo = Int("nameText");
		kxp = Int("sort");
		kxd = Int("expTable");
		kxc = Int("maxLevel");
		kxb = Int("stat1");
		kxn = Int("stat2");
		kxq = Int("stat3");
		kxa = Int("stat4");
		kzx = Int("extra");
		kyb = Int("dmgMul");
		kyx = Int("weight");
		Rarities = Int("rarity");
		FinalRarities = Int("rarity");
		ShootFanAngles = Int("fanAngle");
		ShootLineNums = Int("lineNum");
		BulletRotateSpeeds = BULLET_ROTATE_SPEED = BULLET_ROTATE_SPEED_LIST = kzv = Int("rotateSpeed");
		BulletHitGroundLimits = BULLET_HIT_GROUND_LIMITED = BULLET_HIT_GROUND_LIMITED_LIST = kzw = Int("groundLimit");

		AttackBase = Float("atkBase");
		AttackGrowth = Float("atkGrow");
		RateBase = Float("rateBase");
		RateGrowth = Float("rateGrow");
		AmmoBase = Float("ammoBase");
		AmmoGrowth = Float("ammoGrow");
		ReloadBase = Float("reloadBase");
		ReloadGrowth = Float("reloadGrow");
		DurationBase = Float("durBase");
		DurationGrowth = Float("durGrow");
		PowerBase = Float("powerBase");
		PowerGrowth = Float("powerGrow");
		SynergyBase = Float("synergyBase");
		SynergyGrowth = Float("synergyGrow");
		StarRatios = Float("starRatio");
		AttackRadii = ACTIVE_RANGE_LIST = Float("radius");
		BulletSpeeds = Float("speed");
		CriticalRates = CRITICAL_RATE = CRITICAL_RATE_LIST = WEAPON_CRITICAL_TIME = kxx = Float("crit");
		MaxMissRates = MAX_MISS_RATE = MAX_MISS_RATE_LIST = kxy = Float("miss");
		ShootRandAngles = SHOOT_RAND_ANGLE = MAX_SHOOT_RAND_ANGLE_LIST = WEAPON_AIM_RADIAN = kxz = Float("randAngle");
		ShootFreezeTimes = Float("freeze");
		AttackTriggerTimes = Float("trigger");
		AttackHalfDegrees = Float("halfDeg");
		AttackInnerFactors = Float("inner");
		RetreatDistances = Float("retreat");
		RetreatUpRatios = Float("retreatUp");
		RetreatMins = Float("retreatMin");
		BladeHeights = Float("bladeHeight");
		WEAPON_HIT_RANGE = Float("hitRange");
		AccurateHitRanges = Float("accurate");
		kyi = Float("charge");
		AttackMins = Float("attackMin");
		BASE_INACCURACY = Float("baseInacc");
		BASE_INACCURACY_NO_MOVE = Float("baseInaccNoMove");
		INACCURACY_PER_SECOND = Float("inaccPerSec");
		MAX_INACCURACY = Float("maxInacc");
		CUT_TIME = Float("cutTime");
		DIR = Float("dir");
		EPL = Float("epl");
		MinWarpages = Float("warpMin");
		MaxWarpages = Float("warpMax");
		GrenadeWarpages = Float("warpGrenade");

		BulletInitPositionShifts = BULLET_INIT_POSITION_SHIFT = BULLET_INIT_POSITION_SHIFT_LIST = kzq = Vec3("posShift");
		BulletInitSpeedXRanges = BULLET_INIT_SPEED_X_RANGE = BULLET_INIT_SPEED_X_RANGE_LIST = kzr = Vec2("spdX");
		BulletInitSpeedYRanges = BULLET_INIT_SPEED_Y_RANGE = BULLET_INIT_SPEED_Y_RANGE_LIST = kzs = Vec2("spdY");
		BulletInitSpeedZRanges = BULLET_INIT_SPEED_Z_RANGE = BULLET_INIT_SPEED_Z_RANGE_LIST = kzt = Vec2("spdZ");
		BulletInitScaleRanges = BULLET_INIT_SCALE_RANGE = BULLET_INIT_SCALE_RANGE_LIST = kzu = Vec2("scale");

		// Skills: ids separated by ';'; each skill's values are six numbers (three bases, then the
		// three per-level growths), skills separated by ';'.
		string[] skillCol = Str("skills");
		string[] valueCol = Str("skillValues");
		kyv = SkillIds = skillIds = new int[WeaponCount + 1][];
		kyw = new float[WeaponCount + 1][][];
		SPECIAL_ATTRIBUTES = new List<int>[WeaponCount + 1];
		kyu = SkillCounts = skillAmount = new SafeList<int>(WeaponCount + 1);
		kyv[0] = new int[0];
		kyw[0] = new float[0][];
		SPECIAL_ATTRIBUTES[0] = new List<int>();
		for (i = 1; i <= WeaponCount; i++)
		{
			string[] ids = skillCol[i].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			string[] values = valueCol[i].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			kyv[i] = new int[ids.Length];
			kyw[i] = new float[ids.Length][];
			for (int k = 0; k < ids.Length; k++)
			{
				kyv[i][k] = UnityBuiltins.parseInt(ids[k]);
				kyw[i][k] = new float[6];
				string[] parts = k < values.Length ? values[k].Split(',') : new string[0];
				for (int o = 0; o < 6 && o < parts.Length; o++) kyw[i][k][o] = UnityBuiltins.parseFloat(parts[o]);
			}
			kyu[i] = ids.Length;
			SPECIAL_ATTRIBUTES[i] = new List<int>(kyv[i]);
		}
	}

	private static int Column(string name)
	{
		int c = System.Array.IndexOf(_header, name);
		if (c < 0) throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		return c;
	}

	private static string[] Str(string name)
	{
		int c = Column(name);
		string[] r = new string[WeaponCount + 1];
		r[0] = string.Empty;
		for (int i = 1; i <= WeaponCount; i++) r[i] = c < _rows[i].Length ? _rows[i][c] : string.Empty;
		return r;
	}

	private static SafeList<int> Int(string name)
	{
		string[] s = Str(name);
		SafeList<int> r = new SafeList<int>(WeaponCount + 1);
		for (int i = 1; i <= WeaponCount; i++) r[i] = UnityBuiltins.parseInt(s[i]);
		return r;
	}

	private static SafeList<float> Float(string name)
	{
		string[] s = Str(name);
		SafeList<float> r = new SafeList<float>(WeaponCount + 1);
		for (int i = 1; i <= WeaponCount; i++) r[i] = UnityBuiltins.parseFloat(s[i]);
		return r;
	}

	private static Vector2[] Vec2(string name)
	{
		string[] s = Str(name);
		Vector2[] r = new Vector2[WeaponCount + 1];
		for (int i = 1; i <= WeaponCount; i++)
		{
			string[] p = s[i].Split(',');
			r[i] = new Vector2(UnityBuiltins.parseFloat(p[0]), UnityBuiltins.parseFloat(p[1]));
		}
		return r;
	}

	private static Vector3[] Vec3(string name)
	{
		string[] s = Str(name);
		Vector3[] r = new Vector3[WeaponCount + 1];
		for (int i = 1; i <= WeaponCount; i++)
		{
			string[] p = s[i].Split(',');
			r[i] = new Vector3(UnityBuiltins.parseFloat(p[0]), UnityBuiltins.parseFloat(p[1]), UnityBuiltins.parseFloat(p[2]));
		}
		return r;
	}

	/// <summary>
	/// Level-scaled values: the base at level 1 plus the growth for each level above it.
	/// </summary>
	private static float Scaled(SafeList<float> b, SafeList<float> g, int id, int level) => b[id] + (level - 1) * g[id];

	/// <summary>Shots or swings per second at the given level.</summary>
	public static float rhy(int id, int level) => Scaled(RateBase, RateGrowth, id, level);
	public static float GetAttackRate(int id, int level) => rhy(id, level);
	public static float GetAttackSpeed(int id, int level) => rhy(id, level);
	public static float GetAttackSpeedPerSecond(int id, int level) => rhy(id, level);
	public static float GetFireRate(int id, int level) => rhy(id, level);
	public static float GetFireSpeed(int id, int level) => rhy(id, level);
	public static float getBasicROF(int id, int level) => rhy(id, level);
	public static float getCD(int id, int level) => rhy(id, level);

	/// <summary>Damage of one hit at the given level, truncated.</summary>
	public static int lab(int id, int level) => (int)Scaled(AttackBase, AttackGrowth, id, level);
	public static int GetAttackValue(int id, int level) => lab(id, level);

	/// <summary>Magazine size at the given level, truncated.</summary>
	public static int lac(int id, int level) => (int)Scaled(AmmoBase, AmmoGrowth, id, level);
	public static int GetMaxBulletsNumber(int id, int level) => lac(id, level);

	/// <summary>Reload time in seconds of a placed weapon, rounded to one decimal.</summary>
	public static float lad(int id, int level) => Mathf.Round(Scaled(ReloadBase, ReloadGrowth, id, level) * 10) / 10;

	/// <summary>Lifetime in seconds of a placed weapon, rounded to one decimal.</summary>
	public static float lae(int id, int level) => Mathf.Round(Scaled(DurationBase, DurationGrowth, id, level) * 10) / 10;

	public static float laa(int id, int level) => Scaled(SynergyBase, SynergyGrowth, id, level);

	/// <summary>Power rating at the given level, truncated.</summary>
	public static int kzz(int id, int level) => (int)Scaled(PowerBase, PowerGrowth, id, level);

	/// <summary>The names of the weapon's skills, in slot order.</summary>
	public static string[] kzz(int id)
	{
		string[] r = new string[kyu[id]];
		for (int i = 0; i < r.Length; i++) r[i] = EquipmentGeneralLogicData.GetSkillName(kyv[id][i]);
		return r;
	}

	public static string[] GetSkillNames(int id) => kzz(id);

	/// <summary>The skill IDs that a weapon state is built with.</summary>
	public static int[] GetWeaponConfig(int id) => (int[])kyv[id].Clone();

	public static float getMinWarpage(int id, int level) => MinWarpages[id];
	public static float getMaxWarpage(int id, int level) => MaxWarpages[id];
	public static float getGrenadeWarpage(int id, int level) => GrenadeWarpages[id];

	public static string getStandby_Ani(int id) => StandbyAnimations[id];
	public static string getRun_Ani(int id) => RunAnimations[id];
	public static string getStandby_Shoot(int id) => StandbyShootAnimations[id];
	public static string getStandby_Load(int id) => StandbyLoadAnimations[id];
	public static string getRun_Load(int id) => RunLoadAnimations[id];
	public static string getStandby_Hit(int id) => StandbyHitAnimations[id];
	public static string getRun_Hit(int id) => RunHitAnimations[id];
	public static string getStandby_ReadyWeapon(int id) => StandbyReadyAnimations[id];
	public static string getRun_ReadyWeapon(int id) => RunReadyAnimations[id];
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
	public static string rid(int id) => StarKeys[id];
	public static string getWeaponStarMaterial(int id) => rid(id);
	public static string GetWeaponPropCharacter(int id) => rid(id);

	/// <summary>
	/// The bonus ratio of the star value at the given star count; stars above MaxStar count as
	/// MaxStar.
	/// </summary>
	public static float ria(int id, int star) => StarRatios[id] * Mathf.Min(star, MaxStar);
	public static float getWeaponStarCalName(int id, int star) => ria(id, star);
	public static float GetWeaponStarAddition(int id, int star) => ria(id, star);
	public static float getStarMaxRewardSkillName(int id) => ria(id, MaxStar);
}
