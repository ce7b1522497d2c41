/*
 * Loads the task table from a tab-separated text asset into parallel static arrays and lists
 * indexed by row. The asset has a header row, and row 0 of each array is left unused. FindTaskRow
 * maps a task id to its row by linear search, and GetTaskName uses that row to look up localized
 * text; both depend on LoadTasks having run. GetSpriteUvs does not touch the table: it computes
 * the four UV corners of one cell in a grid of equal square icons.
 */
using UnityEngine;

[System.Serializable]
public class TaskGeneralLogicData {
	
	static public string TaskDataPath = @"Data/TaskData";
	
	static public int LastRowIndex;
	static public SafeList<int> TaskIds;
	static public SafeList<int> TaskGroupIds;
	static public int[] TaskTypes;
	static public SafeList<int> TaskTargets;
	static public SafeList<int> TaskCounts;
	static public SafeList<int> TaskRewardIds;
	static public SafeList<int> TaskRewardCounts;
	static public SafeList<int> TaskNextIds;
	static public SafeList<int> TaskPrerequisites;
	static public SafeList<int> TaskCategories;
	static public int[] TaskParamOnes;
	static public int[] TaskTextIds;
	static public int[] TaskParamTwos;
	static public SafeList<int> TaskExtraIds;
	static public SafeList<int> TaskExtraCounts;
	static public SafeList<string> TaskDescriptions;
	
	static public int TaskStatusNew;
	static public int TaskKindOne = 1;
	static public int TaskKindTwo = 2;
	static public int TaskKindThree = 3;
	static public int TaskCode1003 = 1003;
	static public int TaskCode1004 = 1004;
	static public int TaskCode1007 = 1007;
	static public int TaskCode1009 = 1009;
	static public int TaskCode1010 = 1010;
	static public int TaskCode1011 = 1011;
	static public int TaskCode1012 = 1012;
	static public int TaskCode1013 = 1013;
	static public int TaskCode1014 = 1014;
	static public int TaskCode1015 = 1015;
	static public int TaskCode1016 = 1016;
	static public int TaskCode1017 = 1017;
	static public int TaskCode1018 = 1018;
	static public int TaskCode1019 = 1019;
	/// <summary>
	/// Cell edge length that GetSpriteUvs uses for both width and height, in the same units as
	/// sampleWidth and sampleHeight.
	/// </summary>
	static int facebookRewardFlag = 96;

	// Initialize
	static public void LoadTasks() {
		TextAsset _txtTemp = AssetBundleData.LoadAsset( TaskDataPath ) as TextAsset;
		string[] tmpStr = _txtTemp.text.Split ( GlobalVars.NewlineToken[0] );

		int i = 0;

		// Find record count
		for ( ; i < tmpStr.Length; i++) {
			if ( tmpStr[i].Length < 1 ) {
				break;
			}
		}

		// LastRowIndex equals the number of data rows: lines are counted up to the first empty
		// one, and the header is not counted.
		LastRowIndex = i - 1;

		// Initialize record data
		TaskIds = new SafeList<int>( LastRowIndex + 1 );
		TaskGroupIds = new SafeList<int>( LastRowIndex + 1 );
		TaskTypes = new int[ LastRowIndex + 1 ];
		TaskTargets = new SafeList<int>( LastRowIndex + 1 );
		TaskCounts = new SafeList<int>( LastRowIndex + 1 );	
		TaskRewardIds = new SafeList<int>( LastRowIndex + 1 );	
		TaskRewardCounts = new SafeList<int>( LastRowIndex + 1 );	
		TaskNextIds = new SafeList<int>( LastRowIndex + 1 );
		TaskPrerequisites = new SafeList<int>( LastRowIndex + 1 );
		TaskCategories = new SafeList<int>( LastRowIndex + 1 );
		TaskParamOnes = new int[ LastRowIndex + 1 ];
		TaskTextIds = new int[ LastRowIndex + 1 ];
		TaskParamTwos = new int[ LastRowIndex + 1 ];
		TaskExtraIds = new SafeList<int>( LastRowIndex + 1 );
		
		TaskExtraCounts = new SafeList<int>(LastRowIndex + 1);
		TaskDescriptions = new SafeList<string>(LastRowIndex + 1);
				
		// Share data
		string[] tmpStringInfo;

		for ( i = 1; i <= LastRowIndex; i++ ) {
			// Each row needs at least 24 columns. Columns 1, 3, 9 and 16 through 20 are not read
			// here.
			tmpStringInfo = tmpStr[ i ].Split ( GlobalVars.TabToken[0] );
			TaskIds[i] = int.Parse( tmpStringInfo[ 0 ] );
			TaskGroupIds[i] = int.Parse( tmpStringInfo[ 2 ] );
			TaskTypes[i] = int.Parse( tmpStringInfo[ 4 ] );
			TaskTargets[i] = int.Parse( tmpStringInfo[ 5 ] );
			TaskCounts[i] = int.Parse( tmpStringInfo[ 6 ] );
			TaskRewardIds[i] = int.Parse( tmpStringInfo[ 7 ] );
			TaskRewardCounts[i] = int.Parse( tmpStringInfo[ 8 ] );
			TaskNextIds[i] = int.Parse( tmpStringInfo[ 10 ] );
			TaskPrerequisites[i] = int.Parse( tmpStringInfo[ 11 ] );
			TaskCategories[i] = int.Parse( tmpStringInfo[ 12 ] );
			TaskParamOnes[i] = int.Parse( tmpStringInfo[ 13 ] );
			TaskTextIds[i] = int.Parse( tmpStringInfo[ 14 ] );
			TaskParamTwos[i] = int.Parse( tmpStringInfo[ 15 ] );
			TaskExtraIds[i] = int.Parse( tmpStringInfo[ 21 ] );
			
			TaskExtraCounts[i] = int.Parse( tmpStringInfo[ 22 ] );
			// Column 23 is the last one read, so any trailing whitespace or carriage return before
			// the newline lands in it. Trimming keeps that out of the stored description.
			string qty=tmpStringInfo[ 23 ];
			//trim掉空格及TAB
			qty= qty.Trim();
			TaskDescriptions[i] = qty;
		}
	}
	
	
	/// <summary>
	/// Returns the first row whose id matches, or 0 when none does. 0 can serve as "not found"
	/// because data rows start at 1.
	/// </summary>
	static public int FindTaskRow( int curId ) {
		for (int i=1 ; i<=LastRowIndex ; i++) {
			if( TaskIds[ i ] == curId ) {
                return i;
            }
        }

        return 0;
    }
	
	//获取每个taskID的Name
	static public string GetTaskName( int taskId ) {
		int recodeId = FindTaskRow( taskId );
		if ( recodeId == 0 ) {
			// Cannot find this task id !!!
			return string.Empty;
		}

		return LocalizationGeneralLogicData.GetText( TaskTextIds[recodeId] );
	}
	
	//获取每个Task的ImageUV数值
	static public Vector2[] GetSpriteUvs( int iconId, int sampleWidth, int sampleHeight ) {
		// Icons are numbered from 1, left to right, then top to bottom, and ids of 0 or less
		// become icon 1. For example, a 960 by 480 sheet fits 10 cells per row, so icon 12 sits at
		// column 1, row 1. Each cell spans 0.1 by 0.2 in UV, which gives corners (0.1, 0.6), (0.2,
		// 0.8), (0.2, 0.6), (0.1, 0.8).
		Vector2[] cSampleMapping = new Vector2[ 4 ];
		if ( iconId <= 0 ) {
			iconId = 1;
		}
		
		//icon的分割宽度
		int nSamplePerRow = sampleWidth / facebookRewardFlag;
		int nSamplePerColumn = sampleHeight / facebookRewardFlag;
		// sampleWidth must be at least the cell size; otherwise nSamplePerRow is 0 and this modulo
		// throws a divide-by-zero exception.
		int pos_x = ( iconId - 1 ) % nSamplePerRow;
		int pos_y = ( iconId - 1 ) / nSamplePerRow;
		
		float fSampleWidth = ( 0f + facebookRewardFlag ) / sampleWidth;
		float fSampleHeight = ( 0f + facebookRewardFlag ) / sampleHeight;
		
		// V is measured from the bottom, so rows counted from the top are flipped with 1 minus the
		// offset. The corners come out in the order bottom-left, top-right, bottom-right,
		// top-left.
		cSampleMapping[0] = new Vector2 ( pos_x * fSampleWidth, 1 - ( pos_y + 1 ) * fSampleHeight );
		cSampleMapping[1] = new Vector2 ( ( pos_x + 1 ) * fSampleWidth, 1 - ( pos_y ) * fSampleHeight );
		cSampleMapping[2] = new Vector2 ( ( pos_x + 1 ) * fSampleWidth, 1 - ( pos_y + 1 ) * fSampleHeight );
		cSampleMapping[3] = new Vector2 ( pos_x * fSampleWidth, 1 - ( pos_y ) * fSampleHeight );

		return cSampleMapping;
	}
	
	
}
