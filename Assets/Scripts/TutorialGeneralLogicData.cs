/*
 * Loads tutorial step definitions for the current screen shape into parallel static arrays indexed
 * by step row, with row 0 left unused. GetTutorialPath picks one of three tab-separated text
 * assets by aspect category, and LoadTutorialSteps parses that asset in one pass. Each row carries
 * four optional groups (target position, timing, offset and message), each switched on by its own
 * flag column. When a group's flag is off, that row keeps the array defaults for the group.
 */
using UnityEngine;

[System.Serializable]
public class TutorialGeneralLogicData {
	
	static public string IphoneDataPath = @"Data/TutorialData_iphone";
	static public string Iphone5DataPath = @"Data/TutorialData_iphone5";
	static public string IpadDataPath = @"Data/TutorialData_ipad";
	
	static public int LastStepIndex;
	
	static public int[] StepIds;
	static public string[] StepNames;
	static public bool[] StepHasPosition;
	static public Vector3[] StepPositions;
	static public string[] StepTargetNames;
	static public bool[] StepHasTiming;
	static public float[] StepStartTimes;
	static public float[] StepDurations;
	static public float[] StepFadeInTimes;
	static public float[] StepFadeOutTimes;
	static public bool[] StepHasOffset;
	static public Vector3[] StepOffsets;
	static public float[] StepOffsetStarts;
	static public float[] StepOffsetEnds;
	static public bool[] StepHasMessage;
	static public string[] StepMessages;
	static public int[] StepExtraIds;
	
	
	// Initialize
	static public void LoadTutorialSteps() {
		TextAsset _txtTemp = AssetBundleData.LoadAsset( GetTutorialPath () ) as TextAsset;
		string[] tmpStr = _txtTemp.text.Split ( GlobalVars.NewlineToken[0] );

		int i = 0;
		
		// Find record count
		for ( ; i < tmpStr.Length; i++) {
			if ( tmpStr[i].Length < 1 ) {
				break;
			}
		}
		
		// The header row is excluded, so LastStepIndex equals the number of data rows before the
		// first empty line.
		int recordCount = i - 1;
		LastStepIndex = recordCount;
		
		// Initialize record data
		StepIds = new int[ LastStepIndex + 1 ];
		StepNames = new string[ LastStepIndex + 1 ];
		StepHasPosition = new bool[ LastStepIndex + 1 ];
		StepPositions = new Vector3[ LastStepIndex + 1 ];
		StepTargetNames = new string[ LastStepIndex + 1 ];
		StepHasTiming = new bool[ LastStepIndex + 1 ];
		StepStartTimes = new float[ LastStepIndex + 1 ];
		StepDurations = new float[ LastStepIndex + 1 ];
		StepFadeInTimes = new float[ LastStepIndex + 1 ];
		StepFadeOutTimes = new float[ LastStepIndex + 1 ];
		StepHasOffset = new bool[ LastStepIndex + 1 ];
		StepOffsets = new Vector3[ LastStepIndex + 1 ];
		StepOffsetStarts = new float[ LastStepIndex + 1 ];
		StepOffsetEnds = new float[ LastStepIndex + 1 ];
		StepHasMessage = new bool[ LastStepIndex + 1 ];
		StepMessages = new string[ LastStepIndex + 1 ];
		StepExtraIds = new int[ LastStepIndex + 1 ];
		
		// Local variable
		string[] tmpStringInfo = null;
		
		// Read data
		for ( i = 1; i <= LastStepIndex; i++ ) {
			// A row with fewer than 18 columns is skipped, and every array keeps its default at
			// that index: 0, false, null or a zero vector.
			tmpStringInfo = tmpStr[ i ].Split ( GlobalVars.TabToken[0] );
			
			// 判断数据是否完整
			if ( tmpStringInfo.Length >= 18 ) {
				StepIds[ i ] = int.Parse( tmpStringInfo[ 0 ] );
				StepNames[ i ] = tmpStringInfo[ 1 ];
				
				// Only a flag value of exactly 1 turns a group on. Any other integer leaves it
				// off, but the flag column must still parse as an integer.
				StepHasPosition[ i ] = int.Parse( tmpStringInfo[ 2 ] ) == 1;
				if ( StepHasPosition[ i ] ) {
					// Position and offset coordinates are parsed as integers, so these columns
					// cannot hold decimals, and z is always 0.
					StepPositions[ i ] = new Vector3( int.Parse( tmpStringInfo[ 3 ] ), int.Parse( tmpStringInfo[ 4 ] ), 0f );
					StepTargetNames[ i ] = tmpStringInfo[ 5 ];
				}
				
				StepHasTiming[ i ] = int.Parse( tmpStringInfo[ 6 ] ) == 1;
				if ( StepHasTiming[i] ) {
					StepStartTimes[ i ] = float.Parse( tmpStringInfo[ 7 ] );
					StepDurations[ i ] = float.Parse( tmpStringInfo[ 8 ] );
					StepFadeInTimes[ i ] = float.Parse( tmpStringInfo[ 9 ] );
					StepFadeOutTimes[ i ] = float.Parse( tmpStringInfo[ 10 ] );
				}
				
				StepHasOffset[ i ] = int.Parse( tmpStringInfo[ 11 ] ) == 1;
				if ( StepHasOffset[ i ] ) {
					StepOffsets[ i ] = new Vector3( int.Parse( tmpStringInfo[ 12 ] ), int.Parse( tmpStringInfo[ 13 ] ), 0f );
					StepOffsetStarts[ i ] = float.Parse( tmpStringInfo[ 14 ] );
					StepOffsetEnds[ i ] = float.Parse( tmpStringInfo[ 15 ] );
				}
				
				StepHasMessage[ i ] = int.Parse( tmpStringInfo[ 16 ] ) == 1;
				if ( StepHasMessage[ i ] ) {
					StepMessages[ i ] = tmpStringInfo[ 17 ];
				}
				
				// Column 18 is optional; without it the extra id stays 0.
				if ( tmpStringInfo.Length >= 19 ) {
					StepExtraIds[ i ] = int.Parse( tmpStringInfo[ 18 ] );
				}
			}
		}		
	}

	static private string GetTutorialPath() {
        // Standard loads IpadDataPath and Wide loads IphoneDataPath. Every other category,
        // including UltraWide, falls back to Iphone5DataPath.
        if ( GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryStandard ) {
            return IpadDataPath;
        }
        else if ( GlobalVars.GetAspectCategory() == GlobalVars.ScreenCategoryWide ) {
			return IphoneDataPath;
		}

		return Iphone5DataPath;
	}
	
}
