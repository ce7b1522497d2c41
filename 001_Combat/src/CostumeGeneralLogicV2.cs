using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Holds the costume table as static columns, one row per costume (meta ID minus 1000, from 1 to
/// CostumeGain, index 0 unused). The first line of the data names the columns.
/// </summary>
[Serializable]
public class CostumeGeneralLogicV2
{
	[NonSerialized]
	public static string DataPath = "Data/CostumeData";

	[NonSerialized]
	public static int MaxStar = 5;

	/// <summary>
	/// Costume icons are cut from atlases of this many icons; icon N lives on atlas (N - 1) / 64.
	/// </summary>
	[NonSerialized]
	public static int IconsPerSheet = 64;

	[NonSerialized]
	public static int COSTUME_COUNT_PER_SHEET = IconsPerSheet;


	[NonSerialized]
	public static int ICONS_PER_GROUP = IconsPerSheet;

	[NonSerialized]
	public static int IMAGE_COUNT = IconsPerSheet;

	[NonSerialized]
	public static int _costumesNumPerIconTex = IconsPerSheet;

	/// <summary>
	/// Each role has this many costumes, so role r's costume c is number (r - 1) * 4 + c.
	/// </summary>
	[NonSerialized]
	public static int CostumeCountInEachLevel = 4;

	[NonSerialized]
	public static int jyf = CostumeCountInEachLevel;

	[NonSerialized]
	public static int CostumeCount;

	[NonSerialized]
	public static int CostumeGain;

	[NonSerialized]
	public static int[] costumeArray;

	[NonSerialized]
	public static string[] SPECIAL_ATTRIBUTE_TAGS;

	[NonSerialized]
	public static SafeList<int> jys, jyt, jyl, jyk, jyj, jyr, jyu, jyi, jzc, jza, Rarities, FinalRarities;

	[NonSerialized]
	public static SafeList<int> jyx, PossiveCounts, SkillCounts, skillAmount;

	[NonSerialized]
	public static SafeList<float> HpBase, HpGrowth, PowerBase, PowerGrowth, SynergyBase, SynergyGrowth, StarRatios;

	[NonSerialized]
	public static int[][] jyy, PossiveIds, SkillIds, skillIds;

	[NonSerialized]
	public static float[][][] jyz;

	[NonSerialized]
	public static List<int>[] SPECIAL_ATTRIBUTES;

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
		CostumeCount = i - 1;
		CostumeGain = CostumeCount;
		_header = lines[0].Trim(GlobalVars.CarriageReturnToken[0]).Split(new char[] { GlobalVars.TabToken[0] });
		_rows = new string[CostumeGain + 1][];
		costumeArray = new int[CostumeGain + 1];
		for (i = 1; i <= CostumeGain; i++)
		{
			_rows[i] = lines[i].Trim(GlobalVars.CarriageReturnToken[0]).Split(new char[] { GlobalVars.TabToken[0] });
			costumeArray[i] = 1000 + UnityBuiltins.parseInt(_rows[i][0]);
		}
		SPECIAL_ATTRIBUTE_TAGS = Str("tag");
		jys = Int("nameText");
		jyt = Int("sort");
		jyl = Int("expTable");
		jyk = Int("maxLevel");
		jyj = Int("stat1");
		jyr = Int("stat2");
		jyu = Int("stat3");
		jyi = Int("stat4");
		jzc = Int("extra");
		jza = Int("weight");
		Rarities = Int("rarity");
		FinalRarities = Int("rarity");
		HpBase = Float("hpBase");
		HpGrowth = Float("hpGrow");
		PowerBase = Float("powerBase");
		PowerGrowth = Float("powerGrow");
		SynergyBase = Float("synergyBase");
		SynergyGrowth = Float("synergyGrow");
		StarRatios = Float("starRatio");

		// Skills: ids separated by ';'; each skill's values are six numbers (three bases, then the
		// three per-level growths), skills separated by ';'.
		string[] skillCol = Str("skills");
		string[] valueCol = Str("skillValues");
		jyy = PossiveIds = SkillIds = skillIds = new int[CostumeGain + 1][];
		jyz = new float[CostumeGain + 1][][];
		SPECIAL_ATTRIBUTES = new List<int>[CostumeGain + 1];
		jyx = PossiveCounts = SkillCounts = skillAmount = new SafeList<int>(CostumeGain + 1);
		jyy[0] = new int[0];
		jyz[0] = new float[0][];
		SPECIAL_ATTRIBUTES[0] = new List<int>();
		for (i = 1; i <= CostumeGain; i++)
		{
			string[] ids = skillCol[i].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			string[] values = valueCol[i].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			jyy[i] = new int[ids.Length];
			jyz[i] = new float[ids.Length][];
			for (int k = 0; k < ids.Length; k++)
			{
				jyy[i][k] = UnityBuiltins.parseInt(ids[k]);
				jyz[i][k] = new float[6];
				string[] parts = k < values.Length ? values[k].Split(',') : new string[0];
				for (int o = 0; o < 6 && o < parts.Length; o++) jyz[i][k][o] = UnityBuiltins.parseFloat(parts[o]);
			}
			jyx[i] = ids.Length;
			SPECIAL_ATTRIBUTES[i] = new List<int>(jyy[i]);
		}
	}

	private static string[] Str(string name)
	{
		int c = System.Array.IndexOf(_header, name);
		if (c < 0) throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		string[] r = new string[CostumeGain + 1];
		r[0] = string.Empty;
		for (int i = 1; i <= CostumeGain; i++) r[i] = c < _rows[i].Length ? _rows[i][c] : string.Empty;
		return r;
	}

	private static SafeList<int> Int(string name)
	{
		string[] s = Str(name);
		SafeList<int> r = new SafeList<int>(CostumeGain + 1);
		for (int i = 1; i <= CostumeGain; i++) r[i] = UnityBuiltins.parseInt(s[i]);
		return r;
	}

	private static SafeList<float> Float(string name)
	{
		string[] s = Str(name);
		SafeList<float> r = new SafeList<float>(CostumeGain + 1);
		for (int i = 1; i <= CostumeGain; i++) r[i] = UnityBuiltins.parseFloat(s[i]);
		return r;
	}

	/// <summary>HP the costume gives at the given level, truncated.</summary>
	public static int jzg(int id, int level) => (int)(HpBase[id] + (level - 1) * HpGrowth[id]);

	public static float getPassiveHPV2(int id, int level) => jzg(id, level);

	/// <summary>Power rating at the given level, truncated.</summary>
	public static int jze(int id, int level) => (int)(PowerBase[id] + (level - 1) * PowerGrowth[id]);

	public static float jzf(int id, int level) => SynergyBase[id] + (level - 1) * SynergyGrowth[id];

	/// <summary>
	/// One number of a costume skill: the slot's base at option plus its growth for each costume
	/// level above 1, plus the unlock value for each unlocked skill level. A skill the costume
	/// does not have gives 0.
	/// </summary>
	public static float jzf(int id, int level, int skillId, int skillLevel, int option)
	{
		for (int k = 0; k < jyx[id]; k++)
		{
			if (jyy[id][k] == skillId)
			{
				return jyz[id][k][option] + (level - 1) * jyz[id][k][option + 3]
					+ EquipmentGeneralLogicData.GetSkillParamValue(1000 + id, skillId, option) * skillLevel;
			}
		}
		return 0;
	}

	public static float GetPossiveValue(int id, int level, int skillId, int skillLevel, int option) => jzf(id, level, skillId, skillLevel, option);

	/// <summary>
	/// The bonus ratio of the costume HP at the given star count; stars above MaxStar count as
	/// MaxStar.
	/// </summary>
	public static float qxx(int id, int star) => StarRatios[id] * Mathf.Min(star, MaxStar);
	public static float getPassiveHPStarRatio(int id, int star) => qxx(id, star);
	public static float GetCostumeStarAddition(int id, int star) => qxx(id, star);
	public static float getCostumeStarCalName(int id, int star) => qxx(id, star);
	public static float getCostumeStarMaxRewardSkillName(int id) => qxx(id, MaxStar);
}
