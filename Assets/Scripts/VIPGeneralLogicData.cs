/*
 * Loads the VIP level tables from two tab-separated text assets into static per-level tables and
 * answers lookups against them. LoadData reads the level-up table into per-level and cumulative
 * experience. It reads the bonus table into per-level bonus columns, then derives one flag per
 * bonus type and level that tells whether that bonus is present. GetBonusColumn,
 * GetBonusLevelValue, FindFirstMarkedLevel and BuildBonusDescription all index those tables by VIP
 * level, so LoadData must run first. GetIconUvs uses none of that state and only computes texture
 * coordinates for one square tile on a sheet.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 414

[System.Serializable]
public class VIPGeneralLogicData
{
	[NonSerialized]
	public static int LevelCount;
	[NonSerialized]
	public static SafeList<int> LevelExpCost;
	[NonSerialized]
	public static SafeList<int> TotalLevelExp;
	/// <summary>
	/// Indexed by bonus type from 1 to BonusTypeCount, and slot 0 stays null. Each inner list holds
	/// one flag per VIP level, in level order, filled by LoadData.
	/// </summary>
	[NonSerialized]
	public static List<bool>[] BonusAvailability;
	[NonSerialized]
	public static SafeList<int> Bonus1Values;
	[NonSerialized]
	public static SafeList<int> Bonus2Values;
	[NonSerialized]
	public static SafeList<int> Bonus3Values;
	[NonSerialized]
	public static SafeList<int> Bonus4Values;
	[NonSerialized]
	public static SafeList<int> Bonus5Values;
	[NonSerialized]
	public static SafeList<int> Bonus6Values;
	[NonSerialized]
	public static SafeList<int> Bonus7Values;
	[NonSerialized]
	public static SafeList<int> Bonus8Values;
	[NonSerialized]
	public static SafeList<int> Bonus9Values;
	[NonSerialized]
	public static SafeList<int> Bonus10Values;
	[NonSerialized]
	public static SafeList<int> Bonus11Values;
	[NonSerialized]
	public static SafeList<int> Bonus12Values;
	[NonSerialized]
	public static SafeList<int> Bonus13Values;
	[NonSerialized]
	public static SafeList<int> Bonus14Values;
	[NonSerialized]
	public static SafeList<int> Bonus15Values;
	[NonSerialized]
	public static SafeList<int> BonusItemIds;
	[NonSerialized]
	public static SafeList<int> BonusLevelValues;
	[NonSerialized]
	public static SafeList<float> Bonus16Rates;
	[NonSerialized]
	public static SafeList<float> Bonus17Rates;
	[NonSerialized]
	public static SafeList<float> Bonus18Rates;
	[NonSerialized]
	private static int MSG_VIP = 10723;
	[NonSerialized]
	private static int MSG_VIPCARD = 10724;		
	[NonSerialized]
	private static int MSG_VIP10X = 10725;	
	[NonSerialized]
	private static int MSG_VIP100X = 10726;	
	[NonSerialized]
	private static int MSG_GEM011 = 10700;
	[NonSerialized]
	private static int MSG_GEM00X0 = 10701;
	[NonSerialized]
	private static int MSG_GEM0X00 = 10702;
	[NonSerialized]
	public static string LevelUpDataPath = "Data/VIPLevelUpData";
	[NonSerialized]
	public static string BonusDataPath = "Data/VIPBonusData";
	[NonSerialized]
	public static int BonusTypeCount = 12;
	[NonSerialized]
	public static int BONUS_GOLD_EARN = 1;
	[NonSerialized]
	public static int BonusTypeTwo = 2;
	[NonSerialized]
	public static int BonusTypeThree = 3;
	[NonSerialized]
	public static int BonusTypeFour = 4;
	[NonSerialized]
	public static int BonusTypeFive = 5;
	[NonSerialized]
	public static int BonusTypeSix = 6;
	[NonSerialized]
	public static int BonusTypeSeven = 7;
	[NonSerialized]
	public static int BonusTypeEight = 8;
	[NonSerialized]
	public static int BonusTypeNine = 9;
	[NonSerialized]
	public static int BonusTypeTen = 10;
	[NonSerialized]
	public static int BonusTypeEleven = 11;
	[NonSerialized]
	public static int BonusTypeTwelve = 12;
	[NonSerialized]
	public static int[] BonusTypeColumnMap = new int[]{0, 1, 4, 2, 3, 0, 5, 11, 6, 7, 9, 10, 8};
	[NonSerialized]
	public static int[] BonusNameTextIds = new int[]{0,	10660,	10661,	10662,	10663,	10664,	10665,	10666,	10667,	10668, 10669, 10670, 10671};	
	[NonSerialized]
	public static int RoleNameTextId = 10744;		
	[NonSerialized]
	public static int ItemNameTextId = 10745;
	[NonSerialized]
	public static int RoleItemId = 4000 + RoleGeneralLogicData.RoleKindTwo;
	[NonSerialized]
	public static int ItemSpecialId = 4000 + RoleGeneralLogicData.RoleKindThree;
	[NonSerialized]
	private static int TEXT_LENGTH_FOR_16 = 96;
	
	public static void LoadData()
	{		
	    TextAsset dataHandler1 = AssetBundleData.LoadAsset(LevelUpDataPath) as TextAsset;
	    TextAsset dataHandler2 = AssetBundleData.LoadAsset(BonusDataPath) as TextAsset;
	    // Lines are split on the first character of the newline token. The scan stops at the first
	    // empty line, so index ends as the count of leading non-empty lines and anything after
	    // that line is ignored.
	    string[] data1 = dataHandler1.text.Split(GlobalVars.NewlineToken[0]);
	    int index = 0;
	    for (index = 0; index < data1.Length; index++) {
	        if (data1[index].Length < 1)
	        	break;
	    }
	    
	    LevelCount = index - 2;
	
	    string[] data2 = dataHandler2.text.Split(GlobalVars.NewlineToken[0]);
	    
	    for (index = 0; index < data2.Length; index++) {
	        if (data2[index].Length < 1)
	        	break;
	    }
	    // Sized BonusTypeCount+1 so the bonus type constants index it directly.
	    BonusAvailability = new List<bool>[BonusTypeCount+1];							
		for(int i=1; i<=BonusTypeCount; i++)
			BonusAvailability[i] = new List<bool>();
			
		// Every per-level table gets LevelCount+1 slots so that VIP level i maps to index i, from
		// 0 through LevelCount.
		LevelExpCost = new SafeList<int>(LevelCount+1);
	    TotalLevelExp = new SafeList<int>(LevelCount+1);
	    Bonus1Values = new SafeList<int>(LevelCount+1);
	    Bonus2Values = new SafeList<int>(LevelCount+1);
	    Bonus3Values = new SafeList<int>(LevelCount+1);
	    Bonus4Values = new SafeList<int>(LevelCount+1);
	    Bonus5Values = new SafeList<int>(LevelCount+1);
	    Bonus6Values = new SafeList<int>(LevelCount+1);
	    Bonus7Values = new SafeList<int>(LevelCount+1);
	    Bonus8Values = new SafeList<int>(LevelCount+1);
	    Bonus9Values = new SafeList<int>(LevelCount+1);
	    Bonus10Values = new SafeList<int>(LevelCount+1);
	    Bonus11Values = new SafeList<int>(LevelCount+1);
	    Bonus12Values = new SafeList<int>(LevelCount+1);
	    Bonus13Values = new SafeList<int>(LevelCount+1);
	    Bonus14Values = new SafeList<int>(LevelCount+1);
	    Bonus15Values = new SafeList<int>(LevelCount+1);
	    Bonus16Rates = new SafeList<float>(LevelCount+1);
	    Bonus17Rates = new SafeList<float>(LevelCount+1);
	    Bonus18Rates = new SafeList<float>(LevelCount+1);
	    BonusItemIds = new SafeList<int>(LevelCount+1);
	    BonusLevelValues = new SafeList<int>(LevelCount+1);
	    
	    // VIP升级表 读表
	    for (int i = 0; i <= LevelCount; i++) {
	        // Row i+1 skips the header. Column 1 holds the experience cost of level i, and column
	        // 0 is not read. int.Parse throws on a malformed cell, which aborts the load.
	        String[] dataLine = data1[i+1].Split(GlobalVars.TabToken[0]);
	        LevelExpCost[i] = int.Parse(dataLine[1]);
	        // TotalLevelExp is a running sum, except that the last level repeats the previous
	        // total instead of adding its own cost: costs 10, 20, 30 with LevelCount 2 give totals
	        // 10, 30, 30.
	        if (i == 0)
	        	TotalLevelExp[i] = LevelExpCost[i];
	        else if (i == LevelCount)
	        	TotalLevelExp[i] = TotalLevelExp[i-1];
	        else
		        TotalLevelExp[i] = TotalLevelExp[i-1]+LevelExpCost[i];
		}
		
	    // VIP奖励表 读表
	    for (int i = 0; i <= LevelCount; i++) {
	        String[] dataLine = data2[i+1].Split(GlobalVars.TabToken[0]);
	        Bonus1Values[i] = int.Parse(dataLine[1]);
	        Bonus2Values[i] = int.Parse(dataLine[2]);
	        Bonus3Values[i] = int.Parse(dataLine[3]);
	        Bonus4Values[i] = int.Parse(dataLine[4]);
	        Bonus5Values[i] = int.Parse(dataLine[5]);
	        Bonus6Values[i] = int.Parse(dataLine[6]);
	        Bonus7Values[i] = int.Parse(dataLine[7]);
	        Bonus8Values[i] = int.Parse(dataLine[8]);
	        Bonus9Values[i] = int.Parse(dataLine[9]);
	        Bonus10Values[i] = int.Parse(dataLine[10]);
	        Bonus11Values[i] = int.Parse(dataLine[11]);
	        Bonus12Values[i] = int.Parse(dataLine[12]);
	        Bonus13Values[i] = int.Parse(dataLine[13]);
	        Bonus14Values[i] = int.Parse(dataLine[14]);
	        // Columns are not read in order. Bonus15Values comes from column 18, columns 15 to 17
	        // feed the three rate tables, and columns 19 and 20 hold the item id and the level
	        // value.
	        Bonus15Values[i] = int.Parse(dataLine[18]);
	        // Rates parse with the invariant culture, so a '.' decimal point reads the same on any
	        // device locale.
	        Bonus16Rates[i] = float.Parse(dataLine[15], System.Globalization.CultureInfo.InvariantCulture);
	        Bonus17Rates[i] = float.Parse(dataLine[16], System.Globalization.CultureInfo.InvariantCulture);
	        Bonus18Rates[i] = float.Parse(dataLine[17], System.Globalization.CultureInfo.InvariantCulture);
	        BonusItemIds[i] = int.Parse(dataLine[19]);
	        BonusLevelValues[i] = int.Parse(dataLine[20]);
	        // A type counts as present at a level when its column is positive. Type five follows
	        // Bonus6Values, type six is true if any of four columns is positive, and type eleven
	        // is true if any of the three rates is positive.
	        BonusAvailability[BONUS_GOLD_EARN].Add(Bonus1Values[i] > 0);					
			BonusAvailability[BonusTypeTwo].Add(Bonus2Values[i] > 0);
			BonusAvailability[BonusTypeThree].Add(Bonus3Values[i] > 0);
			BonusAvailability[BonusTypeFour].Add(Bonus4Values[i] > 0);
			BonusAvailability[BonusTypeFive].Add(Bonus6Values[i] > 0);
			BonusAvailability[BonusTypeSix].Add(Bonus7Values[i] > 0 || Bonus8Values[i] > 0 || Bonus9Values[i] > 0 || Bonus11Values[i] > 0);
			BonusAvailability[BonusTypeSeven].Add(Bonus10Values[i] > 0);
			BonusAvailability[BonusTypeEight].Add(Bonus12Values[i] > 0);
			BonusAvailability[BonusTypeNine].Add(Bonus13Values[i] > 0);
			BonusAvailability[BonusTypeTen].Add(Bonus14Values[i] > 0);
			BonusAvailability[BonusTypeEleven].Add(Bonus16Rates[i] > 0 || Bonus17Rates[i] > 0 || Bonus18Rates[i] > 0);
			BonusAvailability[BonusTypeTwelve].Add(Bonus15Values[i] > 0);
	    }
	}

	/// <summary>
	/// Tiles are numbered from 1, row by row from the top-left, and ids below 1 are treated as 1.
	/// On a 960 by 960 sheet, maxX is 10 and each tile spans 0.1 in u and v. Id 12 gives column 1,
	/// row 1, and corners (0.1,0.8), (0.2,0.9), (0.2,0.8), (0.1,0.9), in the order bottom-left,
	/// top-right, bottom-right, top-left.
	/// </summary>
	public static Vector2[] GetIconUvs(int id, int sheetWidth, int sheetHeight)
	{
		Vector2[] ret = new Vector2[4];
		if (id <= 0)
			id = 1;
		int maxX = sheetWidth / TEXT_LENGTH_FOR_16;
		int maxY = sheetHeight / TEXT_LENGTH_FOR_16;
		int indexX = (id-1) % maxX;
		int indexY = (id-1) / maxX;
		float uvWidth = (0+TEXT_LENGTH_FOR_16) / (1.0f*sheetWidth);
		float uvHeight = (0+TEXT_LENGTH_FOR_16) / (1.0f*sheetHeight);
		// V is flipped because texture v grows upward while tile rows are counted from the top.
		ret[0] = new Vector2(indexX*uvWidth, 1.0f-(indexY+1)*uvHeight);
		ret[1] = new Vector2((indexX+1)*uvWidth, 1.0f-indexY*uvHeight);
		ret[2] = new Vector2((indexX+1)*uvWidth, 1.0f-(indexY+1)*uvHeight);
		ret[3] = new Vector2(indexX*uvWidth, 1.0f-indexY*uvHeight);
		
		return ret;		
	}
	
	/// <summary>
	/// For BonusTypeFive the result is the per-level item id from column 19 at level offset. Every
	/// other type returns its fixed entry from BonusTypeColumnMap and ignores offset.
	/// </summary>
	public static int GetBonusColumn(int bonusType, int offset)
	{
		if (bonusType == BonusTypeFive)		return BonusItemIds[offset];
		return BonusTypeColumnMap[bonusType];
	}
	
	public static int GetBonusLevelValue(int offset)
	{
		return BonusLevelValues[offset];
	}
	
	/// <summary>
	/// Scans levels 1 through LevelCount for the first whose Bonus10Values entry equals 1. Level 0
	/// is never checked, and if no level matches the result is LevelCount+1.
	/// </summary>
	public static int FindFirstMarkedLevel()
	{
		int ret = 1;
		for (ret = 1; ret <= LevelCount; ret++)
		{
			if (Bonus10Values[ret] == 1)
				break;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Starts from the type's name template and substitutes the VIP level's values for the #1, #2
	/// and #3 markers; Regex.Replace replaces every occurrence of a marker. Types with no branch
	/// here, such as BonusTypeSeven, keep the template unchanged.
	/// </summary>
	public static string BuildBonusDescription(int typeIndex, int vipLevel)
	{
		string text = LocalizationGeneralLogicData.GetText(BonusNameTextIds[typeIndex]);
		Regex regex1 = new Regex("#1");
		int arg = typeIndex;
		if (arg == BONUS_GOLD_EARN) {
			if (regex1.IsMatch(text)) text = regex1.Replace(text, "" + Bonus1Values[vipLevel]);
		} else if (arg == BonusTypeTwo) {
			if (regex1.IsMatch(text)) text = regex1.Replace(text, "" + Bonus2Values[vipLevel]);
		} else if (arg == BonusTypeThree) {
			if (regex1.IsMatch(text)) text = regex1.Replace(text, "" + Bonus3Values[vipLevel]);
		} else if (arg == BonusTypeFour) {
			if (regex1.IsMatch(text)) text = regex1.Replace(text, "" + Bonus4Values[vipLevel]);
		} else if (arg == BonusTypeFive) {
			// The item id comes from Bonus6Values, the same column that decides type five's
			// availability. When the id is 0, the template keeps its #1 marker.
			int unitItem = Bonus6Values[vipLevel];
			string value = string.Empty;
			if (unitItem != 0) {
				if (regex1.IsMatch(text)) {
					if (unitItem == RoleItemId) {
						value = LocalizationGeneralLogicData.GetText(RoleNameTextId);
					} else if (unitItem == ItemSpecialId) {
						value = LocalizationGeneralLogicData.GetText(ItemNameTextId);
					} else {
						// Any other id is treated as equipment and named through
						// EquipmentMetaBase.
						EquipmentMetaBase em = new EquipmentMetaBase(unitItem, 1);
						value = em.GetName();
					}
					text = regex1.Replace(text, value);
				}
			}
		} else if (arg == BonusTypeSix) {
			int msgId = 0;
			// Only one message is shown, chosen by priority from Bonus11Values down to
			// Bonus7Values. If none of these is positive, the description is empty.
			if (Bonus11Values[vipLevel] > 0)
				msgId = MSG_VIP100X;
			else if (Bonus9Values[vipLevel] > 0)
				msgId = MSG_VIP10X;
			else if (Bonus8Values[vipLevel] > 0)
				msgId = MSG_VIPCARD;
			else if (Bonus7Values[vipLevel] > 0)
				msgId = MSG_VIP;
			
			text = (msgId <= 0) ? string.Empty : LocalizationGeneralLogicData.GetText(msgId);
		} else if (arg == BonusTypeEight) {
			if (regex1.IsMatch(text)) text = regex1.Replace(text, "" + Bonus12Values[vipLevel]);
		} else if (arg == BonusTypeNine) {
			if (regex1.IsMatch(text)) text = regex1.Replace(text, "" + Bonus13Values[vipLevel]);
		} else if (arg == BonusTypeTen) {
			if (regex1.IsMatch(text)) text = regex1.Replace(text, "" + Bonus14Values[vipLevel]);
		} else if (arg == BonusTypeEleven) {
			Regex regex2 = new Regex("#2");
			Regex regex3 = new Regex("#3");
			// The template depends on the highest rate that is positive. With Bonus18Rates set,
			// all three rates are filled in; with Bonus17Rates as the highest, two; with only
			// Bonus16Rates, one. If all three are zero, the name template keeps its markers.
			if (Bonus18Rates[vipLevel] > 0)
			{
				text = LocalizationGeneralLogicData.GetText(MSG_GEM0X00);
				if (regex1.IsMatch(text)) text = regex1.Replace(text, "" + Bonus16Rates[vipLevel]);
				if (regex2.IsMatch(text)) text = regex2.Replace(text, "" + Bonus17Rates[vipLevel]);
				if (regex3.IsMatch(text)) text = regex3.Replace(text, "" + Bonus18Rates[vipLevel]);
			}
			else if (Bonus17Rates[vipLevel] > 0)
			{
				text = LocalizationGeneralLogicData.GetText(MSG_GEM00X0);
				if (regex1.IsMatch(text)) text = regex1.Replace(text, "" + Bonus16Rates[vipLevel]);
				if (regex2.IsMatch(text)) text = regex2.Replace(text, "" + Bonus17Rates[vipLevel]);
			}
			else if (Bonus16Rates[vipLevel] > 0)
			{
				text = LocalizationGeneralLogicData.GetText(MSG_GEM011);
				if (regex1.IsMatch(text)) text = regex1.Replace(text, "" + Bonus16Rates[vipLevel]);
			}
		} else if (arg == BonusTypeTwelve) {
			if (regex1.IsMatch(text)) text = regex1.Replace(text, "" + Bonus15Values[vipLevel]);
		} else {
			// do nothing
		}
		
		// Every result, including an empty one, gets the ALB tag prefix and goes through
		// ResolveAlbTag before it is returned.
		text = LocalizationGeneralLogicData.ResolveAlbTag("#!ALB(24)" + text);
		
		return text;
	}
}
