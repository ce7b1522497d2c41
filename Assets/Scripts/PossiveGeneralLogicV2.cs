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
	public static int[] gloveArray;

	[NonSerialized]
	public static string[] SPECIAL_ATTRIBUTE_TAGS;

	[NonSerialized]
	public static SafeList<int> kqf, kqg, kpz, kpy, kpx, kqe, kqh, kpw, kqn, kql, Rarities, FinalRarities;

	[NonSerialized]
	public static SafeList<int> SkillCounts;

	[NonSerialized]
	public static SafeList<float> HprBase, HprGrowth, PowerBase, PowerGrowth, SynergyBase, SynergyGrowth, StarValues;

	[NonSerialized]
	public static int[][] SkillIds;

	[NonSerialized]
	public static float[][][] kqk;

	[NonSerialized]
	public static List<int>[] SPECIAL_ATTRIBUTES;

	/// <summary>
	/// Reads the table. Counting stops at the first empty line, like the other tables.
	/// </summary>
	public static void Init()
	{
		GeneralLogicTable table = new GeneralLogicTable(DataPath);
		PossiveCount = table.Count;
		gloveArray = new int[PossiveCount + 1];
		for (int i = 1; i <= PossiveCount; i++) gloveArray[i] = 2000 + table.Id(i);
		SPECIAL_ATTRIBUTE_TAGS = table.Str("tag");
		kqf = table.Int("nameText");
		kqg = table.Int("sort");
		kpz = table.Int("expTable");
		kpy = table.Int("maxLevel");
		kpx = table.Int("stat1");
		kqe = table.Int("stat2");
		kqh = table.Int("stat3");
		kpw = table.Int("stat4");
		kqn = table.Int("extra");
		kql = table.Int("weight");
		Rarities = table.Int("rarity");
		FinalRarities = table.Int("rarity");
		HprBase = table.Float("hprBase");
		HprGrowth = table.Float("hprGrow");
		PowerBase = table.Float("powerBase");
		PowerGrowth = table.Float("powerGrow");
		SynergyBase = table.Float("synergyBase");
		SynergyGrowth = table.Float("synergyGrow");
		StarValues = table.Float("starValue");
		table.ReadSkills(out SkillIds, out kqk, out SkillCounts, out SPECIAL_ATTRIBUTES);
	}

	/// <summary>HP regained per second at the given level.</summary>
	public static float GetHprValue(int id, int level) => HprBase[id] + (level - 1) * HprGrowth[id];

	/// <summary>Sell price at the given level, truncated.</summary>
	public static int kqp(int id, int level) => (int)(PowerBase[id] + (level - 1) * PowerGrowth[id]);

	public static float kqq(int id, int level) => SynergyBase[id] + (level - 1) * SynergyGrowth[id];

	/// <summary>
	/// One number of an item skill: the slot's base at option plus its growth for each item level
	/// above 1, plus the unlock value for each unlocked skill level. A skill the item does not
	/// have gives 0.
	/// </summary>
	public static float GetPossiveValue(int id, int level, int skillId, int skillLevel, int option)
	{
		for (int k = 0; k < SkillCounts[id]; k++)
		{
			if (SkillIds[id][k] == skillId)
			{
				return kqk[id][k][option] + (level - 1) * kqk[id][k][option + 3]
					+ EquipmentGeneralLogicData.GetSkillParamValue(2000 + id, skillId, option) * skillLevel;
			}
		}
		return 0;
	}

	/// <summary>
	/// The value the item's stars give at the given star count; stars above MaxStar count as
	/// MaxStar.
	/// </summary>
	public static float GetPossiveStarAddition(int id, int star) => StarValues[id] * Mathf.Min(star, MaxStar);
	public static float getStarMaxRewardSkillName(int id) => GetPossiveStarAddition(id, MaxStar);
}
