using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Holds the costume table as static columns, one row per costume (meta ID minus 1000, from 1 to
/// CostumeCount, index 0 unused). The first line of the data names the columns.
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

	/// <summary>
	/// Each role has this many costumes, so role r's costume c is number (r - 1) * 4 + c.
	/// </summary>
	[NonSerialized]
	public static int CostumeCountInEachLevel = 4;

	[NonSerialized]
	public static int CostumeCount;

	[NonSerialized]
	public static int[] costumeArray;

	[NonSerialized]
	public static string[] SPECIAL_ATTRIBUTE_TAGS;

	[NonSerialized]
	public static SafeList<int> jys, jyt, jyl, jyk, jyj, jyr, jyu, jyi, jzc, jza, Rarities, FinalRarities;

	[NonSerialized]
	public static SafeList<int> SkillCounts;

	[NonSerialized]
	public static SafeList<float> HpBase, HpGrowth, PowerBase, PowerGrowth, SynergyBase, SynergyGrowth, StarRatios;

	[NonSerialized]
	public static int[][] SkillIds;

	[NonSerialized]
	public static float[][][] jyz;

	[NonSerialized]
	public static List<int>[] SPECIAL_ATTRIBUTES;

	/// <summary>
	/// Reads the table. Counting stops at the first empty line, like the other tables.
	/// </summary>
	public static void Init()
	{
		GeneralLogicTable table = new GeneralLogicTable(DataPath);
		CostumeCount = table.Count;
		costumeArray = new int[CostumeCount + 1];
		for (int i = 1; i <= CostumeCount; i++) costumeArray[i] = 1000 + table.Id(i);
		SPECIAL_ATTRIBUTE_TAGS = table.Str("tag");
		jys = table.Int("nameText");
		jyt = table.Int("sort");
		jyl = table.Int("expTable");
		jyk = table.Int("maxLevel");
		jyj = table.Int("stat1");
		jyr = table.Int("stat2");
		jyu = table.Int("stat3");
		jyi = table.Int("stat4");
		jzc = table.Int("extra");
		jza = table.Int("weight");
		Rarities = table.Int("rarity");
		FinalRarities = table.Int("rarity");
		HpBase = table.Float("hpBase");
		HpGrowth = table.Float("hpGrow");
		PowerBase = table.Float("powerBase");
		PowerGrowth = table.Float("powerGrow");
		SynergyBase = table.Float("synergyBase");
		SynergyGrowth = table.Float("synergyGrow");
		StarRatios = table.Float("starRatio");
		table.ReadSkills(out SkillIds, out jyz, out SkillCounts, out SPECIAL_ATTRIBUTES);
	}

	/// <summary>HP the costume gives at the given level, truncated.</summary>
	public static int getPassiveHPV2(int id, int level) => (int)(HpBase[id] + (level - 1) * HpGrowth[id]);

	/// <summary>Sell price at the given level, truncated.</summary>
	public static int jze(int id, int level) => (int)(PowerBase[id] + (level - 1) * PowerGrowth[id]);

	public static float jzf(int id, int level) => SynergyBase[id] + (level - 1) * SynergyGrowth[id];

	/// <summary>
	/// One number of a costume skill: the slot's base at option plus its growth for each costume
	/// level above 1, plus the unlock value for each unlocked skill level. A skill the costume
	/// does not have gives 0.
	/// </summary>
	public static float GetPossiveValue(int id, int level, int skillId, int skillLevel, int option)
	{
		for (int k = 0; k < SkillCounts[id]; k++)
		{
			if (SkillIds[id][k] == skillId)
			{
				return jyz[id][k][option] + (level - 1) * jyz[id][k][option + 3]
					+ EquipmentGeneralLogicData.GetSkillParamValue(1000 + id, skillId, option) * skillLevel;
			}
		}
		return 0;
	}

	/// <summary>
	/// The bonus ratio of the costume HP at the given star count; stars above MaxStar count as
	/// MaxStar.
	/// </summary>
	public static float GetCostumeStarAddition(int id, int star) => StarRatios[id] * Mathf.Min(star, MaxStar);
	public static float getCostumeStarMaxRewardSkillName(int id) => GetCostumeStarAddition(id, MaxStar);
}
