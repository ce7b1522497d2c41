using System;
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;
using UnityScript.Lang;

[Serializable()]
public class RoleGeneralLogicData {
    
    /// <summary>
    /// Mutable, so a different asset path must be assigned before LoadRoles runs.
    /// </summary>
    [NonSerialized] public static string RoleDataPath = "Data/RoleData";
    [NonSerialized] public static int RoleCount;
    [NonSerialized] public static int SelectedRoleIndex;
    
    [NonSerialized] public static int[] RoleLevels;
    [NonSerialized] public static int[] RoleAttacks;
    [NonSerialized] public static int[] RoleDefenses;
    [NonSerialized] public static int[] RoleSpeeds;
    [NonSerialized] public static int[] RoleHealths;
    [NonSerialized] public static int[] RoleMagics;
    [NonSerialized] public static int[] RoleLuck;
    
    
    [NonSerialized] public static string[] RoleNames;
    
    [NonSerialized] public static SafeList<int> RoleSkillCounts;
    [NonSerialized] public static SafeList<string>[] RoleSkillIds;
    [NonSerialized] public static List<SafeList<float>>[] RoleSkillValues;
    
    [NonSerialized] public static int RoleKindOne = 1;
    [NonSerialized] public static int RoleKindTwo = 2;
    [NonSerialized] public static int RoleKindThree = 3;
    
    public static void LoadRoles() {
        TextAsset ta = AssetBundleData.LoadAsset(RoleDataPath) as TextAsset;
	    string [] character_data = ta.text.Split(GlobalVars.NewlineToken[0]);
	    int i = 0;
	    for (; i < character_data.Length; i++) {
	        if (character_data[i].Length < 1) {
	            break;
	        }
	    }
	    RoleCount = i - 1;
	    RoleLevels = new int[RoleCount + 1];
	    RoleAttacks = new int[RoleCount + 1];
	    RoleDefenses = new int[RoleCount + 1];
	    RoleSpeeds = new int[RoleCount + 1];
	    RoleHealths = new int[RoleCount + 1];
	    RoleMagics = new int[RoleCount + 1];
	    RoleLuck = new int[RoleCount + 1];
	    RoleNames = new string[RoleCount + 1];
	    // Sized here and filled per row from column 9 before the skill loop below reads it.
	    RoleSkillCounts = new SafeList<int>(RoleCount + 1);
	    RoleSkillIds = new SafeList<string>[RoleCount + 1];
	    RoleSkillValues = new List<SafeList<float>>[RoleCount + 1];
	    // Column 0 of each line is never read.
	    for (int j = 1; j <= RoleCount; j++) {
	        string[] lineString = character_data[j].Split(GlobalVars.TabToken[0]);
	        RoleLevels[j] = UnityBuiltins.parseInt(lineString[1]);
	        RoleAttacks[j] = UnityBuiltins.parseInt(lineString[2]);
	        RoleDefenses[j] = UnityBuiltins.parseInt(lineString[3]);
	        RoleSpeeds[j] = UnityBuiltins.parseInt(lineString[4]);
	        RoleHealths[j] = UnityBuiltins.parseInt(lineString[5]);
	        RoleMagics[j] = UnityBuiltins.parseInt(lineString[6]);
	        RoleLuck[j] = UnityBuiltins.parseInt(lineString[7]);
	        RoleNames[j] = lineString[8];
	        RoleSkillCounts[j] = UnityBuiltins.parseInt(lineString[9]);
	        RoleSkillIds[j] = new SafeList<string>();
	        RoleSkillValues[j] = new List<SafeList<float>>();
	        // Skill m occupies columns 10 + 7m to 16 + 7m: for m = 1 the id is column 17 and the
	        // six floats are columns 18 to 23, so a row with two skills needs at least 24 columns.
	        for (int m = 0; m < RoleSkillCounts[j]; m++) {
	            RoleSkillIds[j].Add(lineString[10 + 7 * m]);
	            // One list of six floats per skill, appended in column order.
	            SafeList<float> toAddBuffValueList = new SafeList<float>();
	            
	            toAddBuffValueList.Add(UnityBuiltins.parseFloat(lineString[10 + 7 * m + 1]));
	            toAddBuffValueList.Add(UnityBuiltins.parseFloat(lineString[10 + 7 * m + 2]));
	            toAddBuffValueList.Add(UnityBuiltins.parseFloat(lineString[10 + 7 * m + 3]));
	            toAddBuffValueList.Add(UnityBuiltins.parseFloat(lineString[10 + 7 * m + 4]));
	            toAddBuffValueList.Add(UnityBuiltins.parseFloat(lineString[10 + 7 * m + 5]));
	            toAddBuffValueList.Add(UnityBuiltins.parseFloat(lineString[10 + 7 * m + 6]));
	            
	            RoleSkillValues[j].Add(toAddBuffValueList);
	        }
	    }
	}
}
