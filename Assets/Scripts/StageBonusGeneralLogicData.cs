/*
 * Loads the stage bonus table into parallel static lists indexed by row number from 1. The table
 * is a tab-separated text asset whose first line is a header.
 */
using UnityEngine;
using System;

[System.Serializable]
public class StageBonusGeneralLogicData {
	
	static string STAGE_BONUS_DATA_PATH = @"Data/StageBonus";
	
	static public int LastStageIndex;
	static public SafeList<int> BonusIds;
	static public SafeList<int> BonusAmounts;
	static public SafeList<int> BonusTypes;
	static public SafeList<int> BonusGroups;

	static public int[] BonusWeights;

	
	static public void LoadStageBonus() {
		TextAsset _txtTemp = AssetBundleData.LoadAsset( STAGE_BONUS_DATA_PATH ) as TextAsset;
		string[] tmpStr = _txtTemp.text.Split ( GlobalVars.NewlineToken[0] );
		
		int i = 0;
		
		// Find record count
		for ( ; i < tmpStr.Length; i++) {
			if ( tmpStr[i].Length < 1 ) {
				break;
			}
		}
		
		// Lines are counted up to the first empty one, and the header is excluded. For example, a
		// header, three rows and a trailing newline stop at i = 4, giving LastStageIndex = 3 and
		// leaving slot 0 of every list unused.
		LastStageIndex = i - 1;
		
		// Local variable
		string[] tmpStringInfo = null;
		
		// Initialize record data
		BonusIds = new SafeList<int>(LastStageIndex + 1);
		BonusAmounts = new SafeList<int>(LastStageIndex + 1);
		BonusTypes = new SafeList<int>(LastStageIndex + 1);
		BonusGroups = new SafeList<int>(LastStageIndex + 1);
		BonusWeights = new int[ LastStageIndex + 1 ];
		
		// Read data
		for ( i = 1; i <= LastStageIndex; i++ ) {
			// Each row needs at least five integer columns, in this order: id, amount, type,
			// group, weight.
			tmpStringInfo = tmpStr[ i ].Split ( GlobalVars.TabToken[0] );

			BonusIds[i] = int.Parse( tmpStringInfo[ 0 ] );
			BonusAmounts[i] = int.Parse( tmpStringInfo[ 1 ] );
			BonusTypes[i] = int.Parse( tmpStringInfo[ 2 ] );
			BonusGroups[i] = int.Parse( tmpStringInfo[ 3 ] );
			
			BonusWeights[i] = int.Parse( tmpStringInfo[ 4 ] );
		}
	}
}
