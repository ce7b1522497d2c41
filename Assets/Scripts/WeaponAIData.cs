/*
 * Loads per-weapon AI parameters from a tab-separated text asset into a dictionary keyed by weapon
 * id and serves lookups from it. LoadWeaponAI must run before GetWeaponAI, because the dictionary
 * stays null until the load creates it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 414

[System.Serializable]
public class WeaponAIData
{
	public int WEAPON_ID;
	public float MAX_ATTACK_DISTANCE_X;
	public float MIN_ATTACK_DISTANCE_X;
	public float MAX_ATTACK_DISTANCE_Z;
	public float KEEP_PRESS_TIME;
	public float PRESS_CD;
	public int USE_TYPE;
	public bool NO_LIMIT;
}

[System.Serializable]
public class WeaponAIGeneralLogicData
{
	[NonSerialized]
	public static Dictionary<int, WeaponAIData> WeaponAIById;
	
	[NonSerialized]
	public static string WeaponAIDataPath = "Data/WeaponAIData";
	
	public static void LoadWeaponAI()
	{
		int i;
		int index;
			
	    TextAsset dataHandler = AssetBundleData.LoadAsset(WeaponAIDataPath) as TextAsset;
	    string[] data = dataHandler.text.Split(GlobalVars.NewlineToken[0]);
	    for (index = 0; index < data.Length; index++) {
	        if (data[index].Length < 1)
	        	break;
	    }
	    int total = index - 1;
	    
	    WeaponAIById = new Dictionary<int, WeaponAIData>();
	    for (i = 1; i <= total; i++) {
	        string[] dataline = data[i].Split(GlobalVars.TabToken[0]);
	        int id = int.Parse(dataline[0]);
	        if (id > 0)
	        {
		        WeaponAIData wad = new WeaponAIData();
		        wad.WEAPON_ID = id;
		        // The three distance columns parse with the current culture, while the two timing
		        // columns use the invariant culture.
		        wad.MAX_ATTACK_DISTANCE_X = float.Parse(dataline[1]);
		        wad.MIN_ATTACK_DISTANCE_X = float.Parse(dataline[2]);
				wad.MAX_ATTACK_DISTANCE_Z = float.Parse(dataline[3]);
				wad.KEEP_PRESS_TIME = float.Parse(dataline[4], System.Globalization.CultureInfo.InvariantCulture);
				wad.PRESS_CD = float.Parse(dataline[5], System.Globalization.CultureInfo.InvariantCulture);
				wad.USE_TYPE = GetWeaponUseType(dataline[6]);
				wad.NO_LIMIT = int.Parse(dataline[7]) == 1;
				// Dictionary.Add throws on a repeated weapon id, which stops the load.
				WeaponAIById.Add(id, wad);
			}			
	    }
	}
	
	public static WeaponAIData GetWeaponAI(int id)
	{
		// Unknown ids return null, so callers must check the result.
		return WeaponAIById.ContainsKey(id) ? WeaponAIById[id] : null;
	}
	
	public static void LogWeaponAI(WeaponAIData wad)
	{
		SuperDebug.Log(19, wad.WEAPON_ID + " " + wad.MAX_ATTACK_DISTANCE_X + " " + wad.MIN_ATTACK_DISTANCE_X + " " + wad.MAX_ATTACK_DISTANCE_Z + " " + wad.KEEP_PRESS_TIME + " " + wad.PRESS_CD);
	}
	
	/// <summary>
	/// Matching is exact and case-sensitive. Any other text throws, so a bad use-type cell aborts
	/// LoadWeaponAI.
	/// </summary>
	private static int GetWeaponUseType(string useType)
	{
		int ret = 0;
		string arg = useType;
		if (arg == "dps") {
			ret = WeaponAIStrategy.DpsUseType;
		} else if (arg == "control") {
			ret = WeaponAIStrategy.ControlUseType;
		} else if (arg == "medic") {
			ret = WeaponAIStrategy.MedicUseType;
		} else {
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		return ret;
	}
}
