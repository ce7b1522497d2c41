/*
 * Loads a fixed set of integer prices and rewards from a JSON text asset into private statics and
 * exposes each one through a getter. LoadPrices picks a branch key from
 * GlobalVars.DefaultPortNumber, parses the asset at PriceDataPath, and copies every field from
 * that branch object. The getters only return the stored values, so until LoadPrices succeeds each
 * one returns 0, the default for an int field.
 */
using System;
using UnityEngine;
using SimpleJSON;

[Serializable()]
public class PriceData {
    
    [NonSerialized] private static int HIGH_EGG_PRICE;
    [NonSerialized] private static int MID_EGG_PRICE;
    [NonSerialized] private static int LOW_EGG_PRICE;
    [NonSerialized] private static int VIP_EGG_PRICE;
    [NonSerialized] private static int REVIVE_PRICE;
    [NonSerialized] private static int RECOVER_STAMINA_PRICE;
    [NonSerialized] private static int EXPAND_PACK_PRICE;
    [NonSerialized] private static int CREATE_COMMUNITY_PRICE;
    [NonSerialized] private static int COMMENT_GUIDE_HC_REWARD;
    [NonSerialized] private static int INVITE_ONE_PERSON_HC_REWARD;
    [NonSerialized] private static int COMMUNITY_BADGE_RESET_HC_PRICE;
    [NonSerialized] private static int COMMUNITY_BADGE_RESET_HC_MAX_PRICE;
    
    /// <summary>
    /// Public and mutable, so it must be set before LoadPrices runs for a different asset to be
    /// loaded.
    /// </summary>
    [NonSerialized] public static string PriceDataPath = "Data/PriceData";
    
    /// <summary>
    /// Each string is used verbatim as a top-level key in the parsed JSON.
    /// </summary>
    [NonSerialized] private static string branch_CN = "branch_CN";
    [NonSerialized] private static string branch_TW = "branch_TW";
    
	
	/// <summary>
	/// Calling it again re-reads the asset and overwrites every stored value from the chosen
	/// branch.
	/// </summary>
	public static void LoadPrices() {
	    string id = null;
	    int platform = GlobalVars.DefaultPortNumber;
	    // The listed values and any unmatched value both select branch_CN; only a value equal to
	    // ModeIndex16 and to none of the listed ones selects branch_TW.
	    if (platform == GlobalVars.ModeIndex0
	        || platform == GlobalVars.ModeIndex1
	        || platform == GlobalVars.ModeIndex2
	        || platform == GlobalVars.ModeIndex4
	        || platform == GlobalVars.ModeIndex3
	        || platform == GlobalVars.ModeIndex5
	        || platform == GlobalVars.ModeIndex7
	        || platform == GlobalVars.ModeIndex8
	        || platform == GlobalVars.ModeIndex9
	        || platform == GlobalVars.ModeIndex10
	        || platform == GlobalVars.ModeIndex11
	        || platform == GlobalVars.ModeIndex14
	        || platform == GlobalVars.ModeIndex15
	        || platform == GlobalVars.ModeIndex17
	        || platform == GlobalVars.ModeIndex18
	        || platform == GlobalVars.ModeIndex19
	        || platform == GlobalVars.ModeIndex20
	        || platform == GlobalVars.ModeIndex21
	        || platform == GlobalVars.ModeIndex22
	        || platform == GlobalVars.ModeIndex23
	        || platform == GlobalVars.ModeIndex24
	        || platform == GlobalVars.ModeIndex30
	        || platform == GlobalVars.ModeIndex25
	        || platform == GlobalVars.ModeIndex28
	        || platform == GlobalVars.ModeIndex26
	        || platform == GlobalVars.ModeIndex27
	        || platform == GlobalVars.ModeIndex13
	        || platform == GlobalVars.ModeIndex29
	        || platform == GlobalVars.ModeIndex12
	        || platform == GlobalVars.ModeIndex31
	        || platform == GlobalVars.ModeIndex32) {
	        id = branch_CN;
	    } else if (platform == GlobalVars.ModeIndex16) {
	        id = branch_TW;
	    } else {
	        id = branch_CN;
	    }
	    
	    // If the loaded asset is null or not a TextAsset, the as-cast yields null and reading
	    // ta.text throws a NullReferenceException before any price is set.
	    TextAsset ta = AssetBundleData.LoadAsset(PriceDataPath) as TextAsset;
		var jsonNode = JSON.Parse(ta.text);
		// Indexing by id picks the object holding this branch's prices; every field below is read
		// from it by its exact uppercase key.
		var branch = jsonNode[id];
		// The node's own null comparison also treats the placeholder returned for a missing key
		// as null.
		if (branch != null) {
		    HIGH_EGG_PRICE = branch["HIGH_EGG_PRICE"].AsInt;
		    MID_EGG_PRICE = branch["MID_EGG_PRICE"].AsInt;
		    LOW_EGG_PRICE = branch["LOW_EGG_PRICE"].AsInt;
		    VIP_EGG_PRICE = branch["VIP_EGG_PRICE"].AsInt;
		    REVIVE_PRICE = branch["REVIVE_PRICE"].AsInt;
		    RECOVER_STAMINA_PRICE = branch["RECOVER_STAMINA_PRICE"].AsInt;
		    EXPAND_PACK_PRICE = branch["EXPAND_PACK_PRICE"].AsInt;
		    CREATE_COMMUNITY_PRICE = branch["CREATE_COMMUNITY_PRICE"].AsInt;
		    COMMENT_GUIDE_HC_REWARD = branch["COMMENT_GUIDE_HC_REWARD"].AsInt;
		    INVITE_ONE_PERSON_HC_REWARD = branch["INVITE_ONE_PERSON_HC_REWARD"].AsInt;
		    COMMUNITY_BADGE_RESET_HC_PRICE = branch["COMMUNITY_BADGE_RESET_HC_PRICE"].AsInt;
		    COMMUNITY_BADGE_RESET_HC_MAX_PRICE = branch["COMMUNITY_BADGE_RESET_HC_MAX_PRICE"].AsInt;
		    
		} else {
		    // Thrown before any assignment, so a missing branch leaves all prices at their
		    // previous values, or at 0 on a first load.
		    throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
	}
	
	/// <summary>
	/// Returns the last value stored by LoadPrices; no parsing or lookup happens here or in the
	/// getters below.
	/// </summary>
	public static int GetHighEggPrice() {
	    return HIGH_EGG_PRICE;
	}
	public static int GetMidEggPrice() {
	    return MID_EGG_PRICE;
	}
	public static int GetLowEggPrice() {
	    return LOW_EGG_PRICE;
	}
	public static int GetVipEggPrice() {
	    return VIP_EGG_PRICE;
	}
	public static int GetRevivePrice() {
	    return REVIVE_PRICE;
	}
	public static int GetRecoverStaminaPrice() {
	    return RECOVER_STAMINA_PRICE;
	}
	public static int GetExpandPackPrice() {
	    return EXPAND_PACK_PRICE;
	}
	public static int GetCreateCommunityPrice() {
	    return CREATE_COMMUNITY_PRICE;
	}
	public static int GetCommentGuideHcReward() {
	    return COMMENT_GUIDE_HC_REWARD;
	}
	public static int GetInviteOnePersonHcReward() {
	    return INVITE_ONE_PERSON_HC_REWARD;
	}
	public static int GetCommunityBadgeResetHcPrice() {
	    return COMMUNITY_BADGE_RESET_HC_PRICE;
	}
	public static int GetCommunityBadgeResetHcMaxPrice() {
	    return COMMUNITY_BADGE_RESET_HC_MAX_PRICE;
	}
}
