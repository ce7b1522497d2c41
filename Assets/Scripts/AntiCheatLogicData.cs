/*
 * Loads per-platform lists of process names from a JSON text asset into static sets, answers
 * membership queries, and holds a process flag value set from outside. LoadBlackLists must run
 * before IsBlacklisted, because the sets stay null until it does.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using SimpleJSON;
using UnityEngine;

[Serializable]
public class AntiCheatLogicData
{
	[NonSerialized]
	public static HashSet<string> BlackListAndroid;

	[NonSerialized]
	public static HashSet<string> BlackListIos;

	[NonSerialized]
	private static uint ProcessFlags;

	public AntiCheatLogicData()
	{
	}

	public static void LoadBlackLists()
	{
		string text = "Data/AntiCheatBlackListData";
		// The asset is expected to hold keys blackList_Android and blackList_IOS, each an array of
		// strings.
		TextAsset textAsset = AssetBundleData.LoadAsset(text) as TextAsset;
		JSONNode jSONNode = JSON.Parse(textAsset.text);
		JSONNode jSONNode2 = jSONNode["blackList_Android"];
		// Each call replaces the set, so reloading discards earlier entries; a duplicate name is
		// stored once but still logged.
		AntiCheatLogicData.BlackListAndroid = new HashSet<string>();
		int num = 0;
		while (num < (int)jSONNode2.Count)
		{
			AntiCheatLogicData.BlackListAndroid.Add((string)jSONNode2[num]);
			SuperDebug.Log(0, RuntimeServices.op_Addition("Add a new process in BlackListAndroid: ", (string)jSONNode2[num]));
			num++;
		}
		jSONNode2 = jSONNode["blackList_IOS"];
		AntiCheatLogicData.BlackListIos = new HashSet<string>();
		int num2 = 0;
		while (num2 < (int)jSONNode2.Count)
		{
			bool flag = AntiCheatLogicData.BlackListIos.Add((string)jSONNode2[num2]);
			SuperDebug.Log(0, RuntimeServices.op_Addition("Add a new process in BlackListIOS: ", (string)jSONNode2[num2]));
			num2++;
		}
	}

	/// <summary>
	/// Consults only BlackListAndroid, with exact, case-sensitive matching.
	/// </summary>
	public static bool IsBlacklisted(string processName) => AntiCheatLogicData.BlackListAndroid.Contains(processName);

	public static void SetProcessFlags(uint flags)
	{
		AntiCheatLogicData.ProcessFlags = flags;
	}

	public static uint GetProcessFlags() => AntiCheatLogicData.ProcessFlags;
}
