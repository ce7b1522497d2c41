using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Holds the passive item (glove) table as static columns, one row per item (meta ID minus 2000,
/// from 1 to PossiveCount, index 0 unused). The first line of the data names the columns.
/// </summary>
[Serializable]
public class PossiveGeneralLogicV2
{
	[NonSerialized]
	public static string DataPath = "Data/PossiveData";

	[NonSerialized]
	public static int MaxStar = 5;

	[NonSerialized]
	public static int PossiveCount;

	[NonSerialized]
	public static int FrameGain;

	[NonSerialized]
	public static int[] gloveArray;

	[NonSerialized]
	public static string[] SPECIAL_ATTRIBUTE_TAGS;

	[NonSerialized]
	public static SafeList<int> kqf, kqg, kpz, kpy, kpx, kqe, kqh, kpw, kqn, kql, Rarities, FinalRarities;

	[NonSerialized]
	public static SafeList<int> kqi, PossiveCounts, SkillCounts, skillAmount;

	[NonSerialized]
	public static SafeList<float> HprBase, HprGrowth, PowerBase, PowerGrowth, SynergyBase, SynergyGrowth, StarValues;

	[NonSerialized]
	public static int[][] kqj, PossiveIds, SkillIds, skillIds;

	[NonSerialized]
	public static float[][][] kqk;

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
		PossiveCount = i - 1;
		FrameGain = PossiveCount;
		_header = lines[0].Trim(GlobalVars.CarriageReturnToken[0]).Split(new char[] { GlobalVars.TabToken[0] });
		_rows = new string[PossiveCount + 1][];
		gloveArray = new int[PossiveCount + 1];
		for (i = 1; i <= PossiveCount; i++)
		{
			_rows[i] = lines[i].Trim(GlobalVars.CarriageReturnToken[0]).Split(new char[] { GlobalVars.TabToken[0] });
			gloveArray[i] = 2000 + UnityBuiltins.parseInt(_rows[i][0]);
		}
		SPECIAL_ATTRIBUTE_TAGS = Str("tag");
		kqf = Int("nameText");
		kqg = Int("sort");
		kpz = Int("expTable");
		kpy = Int("maxLevel");
		kpx = Int("stat1");
		kqe = Int("stat2");
		kqh = Int("stat3");
		kpw = Int("stat4");
		kqn = Int("extra");
		kql = Int("weight");
		Rarities = Int("rarity");
		FinalRarities = Int("rarity");
		HprBase = Float("hprBase");
		HprGrowth = Float("hprGrow");
		PowerBase = Float("powerBase");
		PowerGrowth = Float("powerGrow");
		SynergyBase = Float("synergyBase");
		SynergyGrowth = Float("synergyGrow");
		StarValues = Float("starValue");

		// Skills: ids separated by ';'; each skill's values are six numbers (three bases, then the
		// three per-level growths), skills separated by ';'.
		string[] skillCol = Str("skills");
		string[] valueCol = Str("skillValues");
		kqj = PossiveIds = SkillIds = skillIds = new int[PossiveCount + 1][];
		kqk = new float[PossiveCount + 1][][];
		SPECIAL_ATTRIBUTES = new List<int>[PossiveCount + 1];
		kqi = PossiveCounts = SkillCounts = skillAmount = new SafeList<int>(PossiveCount + 1);
		kqj[0] = new int[0];
		kqk[0] = new float[0][];
		SPECIAL_ATTRIBUTES[0] = new List<int>();
		for (i = 1; i <= PossiveCount; i++)
		{
			string[] ids = skillCol[i].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			string[] values = valueCol[i].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			kqj[i] = new int[ids.Length];
			kqk[i] = new float[ids.Length][];
			for (int k = 0; k < ids.Length; k++)
			{
				kqj[i][k] = UnityBuiltins.parseInt(ids[k]);
				kqk[i][k] = new float[6];
				string[] parts = k < values.Length ? values[k].Split(',') : new string[0];
				for (int o = 0; o < 6 && o < parts.Length; o++) kqk[i][k][o] = UnityBuiltins.parseFloat(parts[o]);
			}
			kqi[i] = ids.Length;
			SPECIAL_ATTRIBUTES[i] = new List<int>(kqj[i]);
		}
	}

	private static string[] Str(string name)
	{
		int c = System.Array.IndexOf(_header, name);
		if (c < 0) throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		string[] r = new string[PossiveCount + 1];
		r[0] = string.Empty;
		for (int i = 1; i <= PossiveCount; i++) r[i] = c < _rows[i].Length ? _rows[i][c] : string.Empty;
		return r;
	}

	private static SafeList<int> Int(string name)
	{
		string[] s = Str(name);
		SafeList<int> r = new SafeList<int>(PossiveCount + 1);
		for (int i = 1; i <= PossiveCount; i++) r[i] = UnityBuiltins.parseInt(s[i]);
		return r;
	}

	private static SafeList<float> Float(string name)
	{
		string[] s = Str(name);
		SafeList<float> r = new SafeList<float>(PossiveCount + 1);
		for (int i = 1; i <= PossiveCount; i++) r[i] = UnityBuiltins.parseFloat(s[i]);
		return r;
	}

	/// <summary>HP regained per second at the given level.</summary>
	public static float GetHprValue(int id, int level) => HprBase[id] + (level - 1) * HprGrowth[id];

	/// <summary>Power rating at the given level, truncated.</summary>
	public static int kqp(int id, int level) => (int)(PowerBase[id] + (level - 1) * PowerGrowth[id]);

	public static float kqq(int id, int level) => SynergyBase[id] + (level - 1) * SynergyGrowth[id];

	/// <summary>
	/// One number of an item skill: the slot's base at option plus its growth for each item level
	/// above 1, plus the unlock value for each unlocked skill level. A skill the item does not
	/// have gives 0.
	/// </summary>
	public static float kqq(int id, int level, int skillId, int skillLevel, int option)
	{
		for (int k = 0; k < kqi[id]; k++)
		{
			if (kqj[id][k] == skillId)
			{
				return kqk[id][k][option] + (level - 1) * kqk[id][k][option + 3]
					+ EquipmentGeneralLogicData.GetSkillParamValue(2000 + id, skillId, option) * skillLevel;
			}
		}
		return 0;
	}

	public static float GetPossiveValue(int id, int level, int skillId, int skillLevel, int option) => kqq(id, level, skillId, skillLevel, option);

	/// <summary>
	/// The value the item's stars give at the given star count; stars above MaxStar count as
	/// MaxStar.
	/// </summary>
	public static float rfu(int id, int star) => StarValues[id] * Mathf.Min(star, MaxStar);
	public static float calStarValue(int id, int star) => rfu(id, star);
	public static float GetPossiveStarAddition(int id, int star) => rfu(id, star);
	public static float getStarMaxRewardSkillName(int id) => rfu(id, MaxStar);
}
