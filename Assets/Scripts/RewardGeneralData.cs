using System;
using UnityEngine;
using SimpleJSON;
using UnityScript.Lang;

[Serializable()]
public class RewardGeneralData {
    
    [NonSerialized] public static SafeList<int> ItemIds;
    [NonSerialized] public static SafeList<int> ItemTypes;
    
    [NonSerialized] public static SafeList<int> ItemCounts;
    [NonSerialized] public static SafeList<int> ItemRarities;
    [NonSerialized] public static SafeList<int> ItemWeights;
    [NonSerialized] public static SafeList<int> ItemMinCounts;
    [NonSerialized] public static SafeList<int> ItemMaxCounts;
    
	public static void LoadRewards() {
	    TextAsset ta = AssetBundleData.LoadAsset("Data/RewardItemData") as TextAsset;
	    // Only the first character of NewlineToken is used as the separator.
	    string [] reward_item_data = ta.text.Split(GlobalVars.NewlineToken[0]);
	    int NUM_TYPE = reward_item_data.Length;
	    ItemIds = new SafeList<int>(NUM_TYPE);
	    ItemTypes = new SafeList<int>(NUM_TYPE);
	    ItemCounts = new SafeList<int>(NUM_TYPE);
	    ItemRarities = new SafeList<int>(NUM_TYPE);
	    ItemWeights = new SafeList<int>(NUM_TYPE);
	    ItemMinCounts = new SafeList<int>(NUM_TYPE);
	    ItemMaxCounts = new SafeList<int>(NUM_TYPE);
	    int i = 0;
	    for (; i < reward_item_data.Length; i++) {
	        if (reward_item_data[i].Length < 1) {
	            break;
	        }
	    }
	    int NUM_CHARACTERS = i - 1;
	    string[] lineString = null;
	    for (i = 1; i <= NUM_CHARACTERS; i++) {
	        lineString = reward_item_data[i].Split(GlobalVars.TabToken[0]);
	        ItemIds[i] = UnityBuiltins.parseInt(lineString[1]);
	        ItemTypes[i] = UnityBuiltins.parseInt(lineString[2]);
	        ItemCounts[i] = UnityBuiltins.parseInt(lineString[3]);
	        ItemRarities[i] = UnityBuiltins.parseInt(lineString[4]);
	        ItemWeights[i] = UnityBuiltins.parseInt(lineString[5]);
	        ItemMinCounts[i] = UnityBuiltins.parseInt(lineString[6]);
	        ItemMaxCounts[i] = UnityBuiltins.parseInt(lineString[7]);
	    }
	}
}
