/*
 * Loads achievement definitions from a tab-separated text asset into parallel static collections
 * and answers lookups against them. LoadAchievements must run before GetAchievementName. It sets
 * AchievementCount and fills slots 1 to AchievementCount of the id, category, threshold, goal,
 * reward, title-text, icon and sort-order collections, where one index describes one achievement.
 * GetAchievementName scans those slots for an id and turns the matching title text id into text
 * through LocalizationGeneralLogicData. GetIconUvs does not touch the loaded data: it maps a
 * 1-based icon index to the four texture coordinates of one square cell in a grid of
 * IconSize-pixel icons.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AchievementGeneralLogicData
{
	/// <summary>
	/// Asset path handed to AssetBundleData.LoadAsset by LoadAchievements.
	/// </summary>
	[NonSerialized]
	public static string AchievementsDataPath = "Data/AchievementsData";

	/// <summary>
	/// Number of data rows, not counting the header. It stays 0 until LoadAchievements runs, and in
	/// that state GetAchievementName's loop does not run, so it returns an empty string without
	/// reading the still-unset collections.
	/// </summary>
	[NonSerialized]
	public static int AchievementCount;

	[NonSerialized]
	public static int AchievementId1 = 1;

	[NonSerialized]
	public static int AchievementId2 = 2;

	[NonSerialized]
	public static int AchievementId103 = 103;

	[NonSerialized]
	public static int AchievementId104 = 104;

	[NonSerialized]
	public static int AchievementId105 = 105;

	[NonSerialized]
	public static int AchievementId106 = 106;

	[NonSerialized]
	public static int AchievementId107 = 107;

	[NonSerialized]
	public static int AchievementId108 = 108;

	[NonSerialized]
	public static int AchievementId109 = 109;

	[NonSerialized]
	public static int AchievementId110 = 110;

	[NonSerialized]
	public static int AchievementId111 = 111;

	[NonSerialized]
	public static int AchievementId112 = 112;

	[NonSerialized]
	public static int AchievementId113 = 113;

	[NonSerialized]
	public static int AchievementId114 = 114;

	[NonSerialized]
	public static int AchievementId115 = 115;

	[NonSerialized]
	public static int AchievementId116 = 116;

	[NonSerialized]
	public static int AchievementId117 = 117;

	[NonSerialized]
	public static int AchievementId118 = 118;

	[NonSerialized]
	public static int AchievementId119 = 119;

	[NonSerialized]
	public static int AchievementId120 = 120;

	[NonSerialized]
	public static int AchievementId121 = 121;

	[NonSerialized]
	public static int AchievementId122 = 122;

	[NonSerialized]
	public static int AchievementId143 = 143;

	[NonSerialized]
	public static int AchievementId125 = 125;

	[NonSerialized]
	public static int AchievementId126 = 126;

	[NonSerialized]
	public static int AchievementId127 = 127;

	[NonSerialized]
	public static int AchievementId128 = 128;

	[NonSerialized]
	public static int AchievementId129 = 129;

	[NonSerialized]
	public static int AchievementId130 = 130;

	[NonSerialized]
	public static int AchievementId131 = 131;

	[NonSerialized]
	public static int AchievementId132 = 132;

	[NonSerialized]
	public static int AchievementId133 = 133;

	[NonSerialized]
	public static int AchievementId134 = 134;

	[NonSerialized]
	public static int AchievementId135 = 135;

	[NonSerialized]
	public static int AchievementId136 = 136;

	[NonSerialized]
	public static int AchievementId137 = 137;

	[NonSerialized]
	public static int AchievementId138 = 138;

	[NonSerialized]
	public static int AchievementId139 = 139;

	[NonSerialized]
	public static int AchievementId140 = 140;

	[NonSerialized]
	public static int AchievementId141 = 141;

	[NonSerialized]
	public static int AchievementId144 = 144;

	[NonSerialized]
	public static int AchievementId123 = 123;

	[NonSerialized]
	public static int AchievementId124 = 124;

	[NonSerialized]
	public static int AchievementId142 = 142;

	/// <summary>
	/// Edge length in pixels of one square icon cell in the texture grid that GetIconUvs divides
	/// up.
	/// </summary>
	[NonSerialized]
	private static int IconSize = 96;

	/// <summary>
	/// The collections from here down to SortOrders are indexed by row number: slot i of each holds
	/// one field of the i-th data row. LoadAchievements never fills slot 0, so valid indices run
	/// from 1 to AchievementCount.
	/// </summary>
	[NonSerialized]
	public static SafeList<int> AchievementIds;

	[NonSerialized]
	public static int[] Categories;

	[NonSerialized]
	public static SafeList<int> Thresholds;

	[NonSerialized]
	public static SafeList<int> Goals;

	[NonSerialized]
	public static int[] RewardCoins;

	[NonSerialized]
	public static int[] TitleTextIds;

	[NonSerialized]
	public static int[] IconIndices;

	[NonSerialized]
	public static int[] SortOrders;

	[NonSerialized]
	public static int LoadedCount;

	public AchievementGeneralLogicData()
	{
	}

	/// <summary>
	/// Replaces every parallel collection with a newly sized one on each call, so data from an
	/// earlier call is dropped. The loaded object must be a TextAsset; otherwise the as-cast gives
	/// null and reading its text throws.
	/// </summary>
	public static void LoadAchievements()
	{
		TextAsset textAsset = AssetBundleData.LoadAsset(AchievementGeneralLogicData.AchievementsDataPath) as TextAsset;
		// Lines are split on the first character of GlobalVars.NewlineToken only.
		string[] strings = textAsset.text.Split(new char[]{GlobalVars.NewlineToken[0]});
		int num = 0;
		// Counts lines up to the first empty one; anything after a blank line is ignored, even if
		// more rows follow.
		while (num < ((System.Array) strings).Length)
		{
			if (strings[num].Length >= 1)
			{
				num++;
				continue;
			}
			break;
		}
		// The first line is a header row and is not counted, so three non-empty lines give an
		// AchievementCount of 2.
		AchievementGeneralLogicData.AchievementCount = num - 1;
		// If the very first line is empty, the count becomes -1, every collection is created with
		// size 0, and the fill loop below does not run.
		AchievementGeneralLogicData.AchievementIds = new SafeList<int>(AchievementGeneralLogicData.AchievementCount + 1);
		AchievementGeneralLogicData.Categories = new int[AchievementGeneralLogicData.AchievementCount + 1];
		AchievementGeneralLogicData.Thresholds = new SafeList<int>(AchievementGeneralLogicData.AchievementCount + 1);
		AchievementGeneralLogicData.Goals = new SafeList<int>(AchievementGeneralLogicData.AchievementCount + 1);
		AchievementGeneralLogicData.RewardCoins = new int[AchievementGeneralLogicData.AchievementCount + 1];
		AchievementGeneralLogicData.TitleTextIds = new int[AchievementGeneralLogicData.AchievementCount + 1];
		AchievementGeneralLogicData.IconIndices = new int[AchievementGeneralLogicData.AchievementCount + 1];
		AchievementGeneralLogicData.SortOrders = new int[AchievementGeneralLogicData.AchievementCount + 1];
		int num2 = 1;
		// Row num2 of the text fills slot num2, which works only because the header occupies row
		// 0.
		while (num2 <= AchievementGeneralLogicData.AchievementCount)
		{
			// Fields are split on the first character of GlobalVars.TabToken. Columns 0 to 6 go in
			// order to id, category, threshold, goal, reward coins, title text id and icon index.
			string[] strings2 = strings[num2].Split(new char[]{GlobalVars.TabToken[0]});
			AchievementGeneralLogicData.AchievementIds[num2] = UnityBuiltins.parseInt(strings2[0]);
			AchievementGeneralLogicData.Categories[num2] = UnityBuiltins.parseInt(strings2[1]);
			AchievementGeneralLogicData.Thresholds[num2] = UnityBuiltins.parseInt(strings2[2]);
			AchievementGeneralLogicData.Goals[num2] = UnityBuiltins.parseInt(strings2[3]);
			AchievementGeneralLogicData.RewardCoins[num2] = UnityBuiltins.parseInt(strings2[4]);
			AchievementGeneralLogicData.TitleTextIds[num2] = UnityBuiltins.parseInt(strings2[5]);
			AchievementGeneralLogicData.IconIndices[num2] = UnityBuiltins.parseInt(strings2[6]);
			// Column 7 is skipped; the sort order is read from column 8, so every row needs at
			// least nine tab-separated fields.
			AchievementGeneralLogicData.SortOrders[num2] = UnityBuiltins.parseInt(strings2[8]);
			num2++;
		}
	}

	/// <summary>
	/// Walks slots 1 to AchievementCount in order. At the first slot whose id matches, it returns
	/// that row's title through LocalizationGeneralLogicData.GetText. An id that matches no row
	/// gives an empty string.
	/// </summary>
	public static string GetAchievementName(int achievementId)
	{
		int num = 1;
		while (num <= AchievementGeneralLogicData.AchievementCount)
		{
			if (AchievementGeneralLogicData.AchievementIds[num] == achievementId)
			{
				return LocalizationGeneralLogicData.GetText(AchievementGeneralLogicData.TitleTextIds[num]);
			}
			num++;
		}
		return string.Empty;
	}

	/// <summary>
	/// Icon indices are 1-based and run left to right, then top to bottom. textureWidth must be at
	/// least IconSize, because a narrower texture makes the column count zero and the modulo below
	/// then divides by zero.
	/// </summary>
	public static Vector2[] GetIconUvs(int iconIndex, int textureWidth, int textureHeight)
	{
		Vector2[] vector2 = new Vector2[4];
		// An index of zero or less is treated as the first cell.
		if (iconIndex <= 0)
		{
			iconIndex = 1;
		}
		int num = textureWidth / AchievementGeneralLogicData.IconSize;
		int num2 = textureHeight / AchievementGeneralLogicData.IconSize;
		// Example: on a 480-pixel-wide texture there are 5 columns, so index 7 falls in column 1,
		// row 1.
		int num3 = (iconIndex - 1) % num;
		int num4 = (iconIndex - 1) / num;
		// num6 and num7 give one cell's width and height as fractions of the texture, for example
		// 96 / 480 = 0.2 on a 480-pixel side.
		float num5 = (float)0 + (float)AchievementGeneralLogicData.IconSize;
		float num6 = num5 / (float)textureWidth;
		float num7 = num5 / (float)textureHeight;
		// Row 0 is the top of the texture, so V is measured down from 1. The corner order is
		// bottom-left, top-right, bottom-right, top-left.
		vector2[0] = new Vector2((float)num3 * num6, 1f - (float)(num4 + 1) * num7);
		vector2[1] = new Vector2((float)(num3 + 1) * num6, 1f - (float)num4 * num7);
		vector2[2] = new Vector2((float)(num3 + 1) * num6, 1f - (float)(num4 + 1) * num7);
		vector2[3] = new Vector2((float)num3 * num6, 1f - (float)num4 * num7);
		return vector2;
	}
}
