/*
 * Loads the daily sign-in reward table into three static parallel lists indexed by day, picking
 * one of two text assets by the current month.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DailyBonusGeneralLogicData
{
	public static int MaxSignInDays = 28;
	public static string SignInBonusPath = "Data/SignInBonus";
	public static string SignInBonusAltPath = "Data/SignInBonus_02";
	public static int RewardTypeOne = 1;
	public static int RewardTypeTwo = 2;
	public static int RewardTypeThree = 3;
	public static int RewardTypeFour = 4;
	
	public static int SignInDayCount;
	public static SafeList<int> SignInItemIds;
	public static SafeList<int> SignInItemCounts;
	public static SafeList<int> SignInRewardTypes;
	
	public static void LoadSignInBonus()
	{
		// Odd months read SignInBonusPath and even months read SignInBonusAltPath, using local
		// time.
		string DATA_FILE_PATH_TEMP = DateTime.Now.Month % 2 == 1 ? SignInBonusPath : SignInBonusAltPath;
		String[] XMLData = ((TextAsset) AssetBundleData.LoadAsset(DATA_FILE_PATH_TEMP)).text.Split((GlobalVars.NewlineToken.ToCharArray())[0]);
		int XMLLength;
		for (XMLLength = 0; XMLLength < ((System.Array) XMLData).Length; XMLLength++)
			if (XMLData[XMLLength].Length < 1)
				break;
		// Rows after row 0 up to the first empty line become days, capped at MaxSignInDays.
		// Example: 31 non-empty lines give 30 rows, stored as 28 days.
		SignInDayCount = Mathf.Min(MaxSignInDays, XMLLength - 1);
		SignInItemIds = new SafeList<int>(SignInDayCount + 1);
		SignInItemCounts = new SafeList<int>(SignInDayCount + 1);
		SignInRewardTypes = new SafeList<int>(SignInDayCount + 1);
		String[] parseData = null;
		for (int i = 1; i <= SignInDayCount; i++)
		{
			parseData = XMLData[i].Split((GlobalVars.TabToken.ToCharArray())[0]);
			// A row with fewer than three columns is skipped, leaving that day unset by this
			// loader.
			if (parseData.Length >= 3)
			{
				SignInItemIds[i] = UnityBuiltins.parseInt(parseData[0]);
				SignInItemCounts[i] = UnityBuiltins.parseInt(parseData[1]);
				SignInRewardTypes[i] = UnityBuiltins.parseInt(parseData[2]);
			}
		}
	}
}
