/*
 * Loads world-boss settings and tables into static fields, then answers rank, reward, group and
 * drop queries from them. LoadData must run before any getter. Ranks are 0-based, with RankCount
 * meaning "no rank". Groups are 1-based, with 0 meaning "no group". Each table is a tab-separated
 * text asset: its first line is skipped as a header, and the rows run up to the first empty line.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityScript.Lang;

[Serializable]
public class WorldBossGeneralLogicData {
	
	[NonSerialized]
	public static bool IsEnabled;

	[NonSerialized]
	public static int MinLevel;
	
	[NonSerialized]
	public static int PerformFightLimit;
	
	[NonSerialized]
	public static int GroupCount;
	
	[NonSerialized]
	public static int RankCount;
	
	[NonSerialized]
	public static float RefreshDuration;
	
	[NonSerialized]
	public static int ReviveLimit;
	
	[NonSerialized]
	public static int DamageThreshold;
	
	[NonSerialized]
	public static int FightTime;
	
	[NonSerialized]
	public static float ExpRatio;
	
	[NonSerialized]
	public static float GoldRatio;
	
	[NonSerialized]
	public static int[] RankMinPercent;

	[NonSerialized]
	public static int[] RankMaxPercent;
	
	[NonSerialized]
	public static int[] RankGoldReward;
	
	[NonSerialized]
	public static List<int[]> RankRewardTable;

	/// <summary>
	/// Indexed by group, then sub index, then a list of drops. Index 0 holds null so group numbers
	/// line up with the 1-based group arrays.
	/// </summary>
	[NonSerialized]
	static List<List<List<WorldBossDropItem>>> dropTable;

	[NonSerialized]
	static int[] groupMinDamage;
	
	[NonSerialized]
	static int[] groupMaxDamage;
	
	[NonSerialized]
	public static int ExchangeCount;
	
	[NonSerialized]
	public static int[] ExchangeItemId;
	
	[NonSerialized]
	public static int[] ExchangeCost;
	
	[NonSerialized]
	public static int[] ExchangeLimit;
	
	[NonSerialized]
	public static int[] ExchangeRewardCount;
	
	[NonSerialized]
	static int titleTextId = 10813;
	
	[NonSerialized]
	public static int RewardTextId = 10820;

	/// <summary>
	/// The group table must load before the rank table, because rank rows size their reward arrays
	/// by GroupCount.
	/// </summary>
	public static void LoadData()
	{
		int i;
		int row;
		int r;
		string[] cols;

		var asset = AssetBundleData.LoadAsset("Data/WorldBossMiscData") as TextAsset;
		var json = SimpleJSON.JSON.Parse(asset.text);
		IsEnabled = json["Enabled"].AsBool;
		MinLevel = json["MinLevel"].AsInt;
		PerformFightLimit = json["PerFormFightLimit"].AsInt;
		// The setting is read as an int and stored in a float field.
		RefreshDuration = json["RefreshDuration"].AsInt;
		ReviveLimit = json["ReviveLimit"].AsInt;
		DamageThreshold = json["DamageThreshold"].AsInt;
		FightTime = json["FightTime"].AsInt;
		ExpRatio = json["ExpRatio"].AsFloat;
		GoldRatio = json["GoldRatio"].AsFloat;
		
		asset = AssetBundleData.LoadAsset("Data/WorldBossGroupData") as TextAsset;
		var lines = asset.text.Split(new char[]{GlobalVars.NewlineToken[0]});
		// The first empty line ends the table, and the header is excluded. For example,
		// "header","a","b","" finds the empty line at index 3 and gives GroupCount 2. If no line
		// is empty, the count keeps its earlier value.
		for (i = 0; i < lines.Length; i++) if (lines[i].Length < 1){GroupCount = i-1; break;}
		// Sized GroupCount+1 so that row n goes to index n. Index 0 stays 0.
		groupMinDamage = new int[GroupCount+1];
		groupMaxDamage = new int[GroupCount+1];
		for (row = 1; row <= GroupCount; row++){
			cols = lines[row].Split(new char[]{GlobalVars.TabToken[0]});
			groupMinDamage[row] = UnityBuiltins.parseInt(cols[0]);
			groupMaxDamage[row] = UnityBuiltins.parseInt(cols[1]);
		}

		asset = AssetBundleData.LoadAsset("Data/WorldBossRankData") as TextAsset;
		lines = asset.text.Split(new char[]{GlobalVars.NewlineToken[0]});
		for (i = 0; i < lines.Length; i++) if (lines[i].Length < 1){RankCount = i-1; break;}
		RankMinPercent = new int[RankCount];
		RankMaxPercent = new int[RankCount];
		RankGoldReward = new int[RankCount];
		RankRewardTable = new List<int[]>();
		for (row = 0; row < RankCount; row++){
			cols = lines[row+1].Split(new char[]{GlobalVars.TabToken[0]});
			RankMinPercent[row] = UnityBuiltins.parseInt(cols[0]);
			RankMaxPercent[row] = UnityBuiltins.parseInt(cols[1]);
			// A negative maximum means the range has no upper limit.
			if (RankMaxPercent[row] < 0) RankMaxPercent[row] = int.MaxValue;
			RankGoldReward[row] = UnityBuiltins.parseInt(cols[2]);
			var rewards = new int[GroupCount+1];
			r = 0;
			// Reward columns start at column 3. Group g's reward lands at rewards[g], which leaves
			// rewards[0] at 0.
			for (; r < GroupCount; r++) rewards[r+1] = UnityBuiltins.parseInt(cols[r+3]);
			RankRewardTable.Add(rewards);
		}

		asset = AssetBundleData.LoadAsset("Data/WorldBossDropData") as TextAsset;
		lines = asset.text.Split(new char[]{GlobalVars.NewlineToken[0]});
		var dropCount = 0;
		for (i = 0; i < lines.Length; i++) if (lines[i].Length < 1){dropCount = i-1; break;}
		dropTable = new List<List<List<WorldBossDropItem>>>();
		dropTable.Add(null);
		var groupIndex = 0;
		var subIndex = 0;
		for (row = 0; row < dropCount; row++){
			cols = lines[row+1].Split(new char[]{GlobalVars.TabToken[0]});
			// Column 1 is the group and column 2 is the sub index. The lists below grow on demand,
			// and rows with the same pair add to the same list.
			groupIndex = UnityBuiltins.parseInt(cols[1]);
			subIndex = UnityBuiltins.parseInt(cols[2]);
			while (dropTable.Count <= groupIndex) dropTable.Add(new List<List<WorldBossDropItem>>());
			while (dropTable[groupIndex].Count <= subIndex) dropTable[groupIndex].Add(new List<WorldBossDropItem>());
			var itemCount = UnityBuiltins.parseInt(cols[4]);
			var dropList = dropTable[groupIndex][subIndex];
			r = 0;
			for (; r < itemCount; r++){
				var dropItem = new WorldBossDropItem();
				// Each drop takes a four-column block starting at column 6: the id is at 6+4r and
				// the level at 7+4r. The second drop (r = 1) uses columns 10 and 11.
				dropItem.dropID = UnityBuiltins.parseInt(cols[6+r*4]);
				dropItem.dropLevel = UnityBuiltins.parseInt(cols[7+r*4]);
				dropList.Add(dropItem);
			}
		}

		asset = AssetBundleData.LoadAsset("Data/WorldBossExchangeData") as TextAsset;
		lines = asset.text.Split(new char[]{GlobalVars.NewlineToken[0]});
		for (i = 0; i < lines.Length; i++) if (lines[i].Length < 1){ExchangeCount = i-1; break;}
		ExchangeItemId = new int[ExchangeCount];
		ExchangeCost = new int[ExchangeCount];
		ExchangeRewardCount = new int[ExchangeCount];
		ExchangeLimit = new int[ExchangeCount];
		for (row = 0; row < ExchangeCount; row++){
			cols = lines[row+1].Split(new char[]{GlobalVars.TabToken[0]});
			// Column 1 is not read.
			ExchangeItemId[row] = UnityBuiltins.parseInt(cols[0]);
			ExchangeCost[row] = UnityBuiltins.parseInt(cols[2]);
			ExchangeLimit[row] = UnityBuiltins.parseInt(cols[3]);
			ExchangeRewardCount[row] = UnityBuiltins.parseInt(cols[4]);
		}
	}
	
	public static string GetLocalizedTitle()
	{
		var text = LocalizationGeneralLogicData.GetText(titleTextId);
		// "#(" becomes an opening color tag in orange and "#)" closes it.
		text = text.Replace("#(", string.Format("<color=#{0}>", CommonMenuUIData.ColorToHex(CommonMenuUIData.ColorOrange)));
        text = text.Replace("#)", "</color>");
        return text;
	}

	/// <summary>
	/// A total of 0 is treated as 1 to avoid dividing by zero. Zero damage returns RankCount. The
	/// percentage uses int math, so damage 250 of 1000 gives 25, and damage above int.MaxValue /
	/// 100 wraps. When ranges overlap, the last matching rank wins.
	/// </summary>
	public static int GetRankIndex(int damage, int total)
	{
		if (total == 0) total = 1;
		if (damage == 0) return RankCount;
		int percent = damage * 100 / total;
		int rank = RankCount;
		for (var i = 0; i < RankCount; i++) if (percent <= RankMaxPercent[i] && percent >= RankMinPercent[i]) rank = i;
		return rank;
	}
	
	public static int GetRankReward(int damage, int total, int group, bool previousRank)
	{
        int rank = GetRankIndex(damage, total);
		// With previousRank, the row above is used, floored at 0, so rank 2 reads row 1 and
		// RankCount reads the last row. Without it, "no rank" gives 0.
		return previousRank ? RankRewardTable[UnityEngine.Mathf.Max(0, rank-1)][group] : (rank != RankCount ? RankRewardTable[rank][group] : 0);
	}
	
	public static int[] GetDropIds(int group, int subIndex)
	{
        // The group and sub index must exist in the table. Group 0 is the null entry.
        var drops = dropTable[group][subIndex];
		int[] result = new int[drops.Count];
		for (var i = 0; i < drops.Count; i++) result[i] = drops[i].dropID;
		return result;
	}

	public static int[] GetDropLevels(int group, int subIndex)
	{
        var drops = dropTable[group][subIndex];
		int[] result = new int[drops.Count];
		for (var i = 0; i < drops.Count; i++) result[i] = drops[i].dropLevel;
		return result;
	}

	public static int GetGroupMinDamage(int group){return groupMinDamage[group];}

	public static int GetGroupMaxDamage(int group){return groupMaxDamage[group];}

	/// <summary>
	/// Returns the first group whose inclusive range contains the damage, or 0 if none does.
	/// </summary>
	public static int FindGroupIndex(int damage)
	{
		for (var i = 1; i <= GroupCount; i++) if (damage >= groupMinDamage[i] && damage <= groupMaxDamage[i]) return i;
		return 0;
	}

	public static string GetGroupDescription(int group)
	{
		// "#1" and "#2" in the text become the group's minimum and maximum damage.
		var text = LocalizationGeneralLogicData.GetText(RewardTextId);
		text = text.Replace("#1", GetGroupMinDamage(group).ToString());
		text = text.Replace("#2", GetGroupMaxDamage(group).ToString());
		return text;
	}
}
