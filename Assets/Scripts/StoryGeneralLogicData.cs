/*
 * Builds the story tables: figure layout settings keyed by figure id, plus three arrays of
 * StoryItem indexed by story id, one per text asset. LoadAllStories loads the figure settings
 * first, then parses the three story files with the same routine. Each story file is a
 * tab-separated table with a header row. A StoryItem gathers every row that shares a story id,
 * keeping role and text ids in row order, while its unlock data comes only from the first such
 * row. StoryFigureSettingItem picks one of three stored coordinate sets by screen category.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds one story's lines. _roleIDs[k] and _textIDs[k] belong to the same line, so the loader
/// always appends to both together. An _unlockType of -1 means no row has set it.
/// </summary>
[System.Serializable]
public class StoryItem {
    public List<int> _roleIDs;
    public List<string> _textIDs;
    public int _unlockType;
    public List<int> _unlockLevelIDs;
    public StoryItem(){
        _roleIDs = new List<int>();
        _textIDs = new List<string>();
        _unlockType = -1;
        _unlockLevelIDs = new List<int>();
    }
}

[System.Serializable]
public class StoryFigureSettingItem {
    public int _figureID;
    public string _pngName;
    public int FIGURE_START_X_IPHONE;
    public int FIGURE_START_Y_IPHONE;
    public int TEXT_START_X_IPHONE;
    public int TEXT_START_Y_IPHONE;
    public int FIGURE_START_X_IPAD;
    public int FIGURE_START_Y_IPAD;
    public int TEXT_START_X_IPAD;
    public int TEXT_START_Y_IPAD;

    public int FIGURE_START_X_IPHONE5;
    public int FIGURE_START_Y_IPHONE5;
    public int TEXT_START_X_IPHONE5;
    public int TEXT_START_Y_IPHONE5;

    /// <summary>
    /// The Standard category picks the IPAD coordinates and UltraWide picks IPHONE5. Every other
    /// value falls back to the IPHONE set, and GetTextPosition uses the same mapping for the text
    /// anchor.
    /// </summary>
    public virtual Vector2 GetFigurePosition ( int resID ) 
    {
        if ( resID == GlobalVars.ScreenCategoryStandard ) 
        {
            return new Vector2 ( (float)FIGURE_START_X_IPAD, (float)FIGURE_START_Y_IPAD ) ;
        }
        else if ( resID == GlobalVars.ScreenCategoryUltraWide ) 
        {
            return new Vector2 ( (float)FIGURE_START_X_IPHONE5, (float)FIGURE_START_Y_IPHONE5 ) ;
        }
        
        return new Vector2 ( (float)FIGURE_START_X_IPHONE, (float)FIGURE_START_Y_IPHONE ) ;
    }

    public virtual Vector2 GetTextPosition ( int resID ) 
    {
        if ( resID == GlobalVars.ScreenCategoryStandard ) 
        {
            return new Vector2 ( (float)TEXT_START_X_IPAD, (float)TEXT_START_Y_IPAD ) ;
        }
        else if ( resID == GlobalVars.ScreenCategoryUltraWide ) 
        {
            return new Vector2 ( (float)TEXT_START_X_IPHONE5, (float)TEXT_START_Y_IPHONE5 ) ;
        }

        return new Vector2 ( (float)TEXT_START_X_IPHONE, (float)TEXT_START_Y_IPHONE ) ;
    }
}

[System.Serializable]
public class StoryGeneralLogicData {
	 
	static public string StoryDataPath = @"Data/StoryData";
	static public string StoryExtDataPath = @"Data/StoryExtData";
	static public string StoryInsideDataPath = @"Data/StoryInsideData";

    /// <summary>
    /// Each array is indexed directly by story id, so slot 0 and any id with no rows stay null.
    /// </summary>
    static public StoryItem[] StoryItems;
    static public StoryItem[] StoryExtItems;
    static public StoryItem[] StoryInsideItems;


	static public int StoryKindOne = 1;
	static public int StoryKindTwo = 2;
	static public int StoryKindThree = 3;
	static public int StoryKindFour = 4;
    
    static public int StoryCount;

    /// <summary>
    /// Rebuilt as a new dictionary on every load, so reloading drops earlier settings. A figure id
    /// that appears twice keeps its later row.
    /// </summary>
    static public Dictionary<int, StoryFigureSettingItem> FigureSettings;
	
	// Initialize
	static public void LoadAllStories() {
        InitializeSettingData();

        StoryItems = InitializeData( StoryDataPath );
        StoryExtItems = InitializeData( StoryExtDataPath );
        StoryInsideItems = InitializeData( StoryInsideDataPath );
	}

    static private void InitializeSettingData() 
    {
        TextAsset _txtTemp = AssetBundleData.LoadAsset( @"Data/StoryFigueSettingData" ) as TextAsset;
        string[] tmpStr = _txtTemp.text.Split ( GlobalVars.NewlineToken[0] );
        
        int i = 0;
        
        // Find record count
        for ( ; i < tmpStr.Length; i++) {
            if ( tmpStr[i].Length < 1 ) {
                break;
            }
        }
        
        int figureRecordCount = i - 1;
        
        // Local variable
        string[] tmpStringInfo = null;

        LevelMetaDataV2[] allMapData = MapGeneralLogicV2.GetAllLevels ();

        //实例化.. 备用..
        FigureSettings = new Dictionary<int, StoryFigureSettingItem> ();

        // Read data
        for ( i = 1; i <= figureRecordCount; i++ ) {
            // Each row needs 14 columns: id, image name, then twelve integers in IPHONE, IPAD,
            // IPHONE5 order, each set as figure x, figure y, text x, text y.
            tmpStringInfo = tmpStr[ i ].Split ( GlobalVars.TabToken[0] );
            
            StoryFigureSettingItem tempItem = new StoryFigureSettingItem();
            int figureID = int.Parse( tmpStringInfo[ 0 ] );
            tempItem._figureID = figureID;
            tempItem._pngName = tmpStringInfo[ 1 ];
            tempItem.FIGURE_START_X_IPHONE = int.Parse( tmpStringInfo[ 2 ] );
            tempItem.FIGURE_START_Y_IPHONE = int.Parse( tmpStringInfo[ 3 ] );
            tempItem.TEXT_START_X_IPHONE = int.Parse( tmpStringInfo[ 4 ] );
            tempItem.TEXT_START_Y_IPHONE = int.Parse( tmpStringInfo[ 5 ] );
            tempItem.FIGURE_START_X_IPAD = int.Parse( tmpStringInfo[ 6 ] );
            tempItem.FIGURE_START_Y_IPAD = int.Parse( tmpStringInfo[ 7 ] );
            tempItem.TEXT_START_X_IPAD = int.Parse( tmpStringInfo[ 8 ] );
            tempItem.TEXT_START_Y_IPAD = int.Parse( tmpStringInfo[ 9 ] );

            tempItem.FIGURE_START_X_IPHONE5 = int.Parse( tmpStringInfo[ 10 ] );
            tempItem.FIGURE_START_Y_IPHONE5 = int.Parse( tmpStringInfo[ 11 ] );
            tempItem.TEXT_START_X_IPHONE5 = int.Parse( tmpStringInfo[ 12 ] );
            tempItem.TEXT_START_Y_IPHONE5 = int.Parse( tmpStringInfo[ 13 ] );

            FigureSettings[figureID] = tempItem;

            SuperDebug.Log(0, "figureID" + figureID + " FIGURE_START_X_IPHONE:" + FigureSettings[figureID].FIGURE_START_X_IPHONE + " TEXT_START_Y_IPHONE5:" + FigureSettings[figureID].TEXT_START_Y_IPHONE5);
            
        }

    }

	//获取具体的StoryItem
    static private StoryItem[] InitializeData( string dataPath ) {
        TextAsset _txtTemp = AssetBundleData.LoadAsset( dataPath ) as TextAsset;
        string[] tmpStr = _txtTemp.text.Split ( GlobalVars.NewlineToken[0] );
        
        // 遍历..
        int i = 0;
        for ( ; i < tmpStr.Length; i++) {
            if ( tmpStr[i].Length < 1 ) {
                break;
            }
        }
        
        // Unlike the other loaders, this count includes the header row. The loop below therefore
        // runs j from 1 to recordCount - 1, and tmpStr[recordCount - 1] is the last data row.
        int recordCount = i;

        // The array size comes from the story id in the last non-empty row, so that row must carry
        // the highest id, or a larger id elsewhere falls outside the array. For example, a last id
        // of 12 gives 13 slots, 0 through 12.
        int storyCount = GetStoryCount( tmpStr[recordCount - 1] );  //获取有多少个story
        StoryItem[] allResult = new StoryItem[ storyCount + 1 ];   //添加一个空位

        for (int j=1 ; j<recordCount ; j++) 
        {
            //先分割 1|cha1.txt ha ha
            string[] lineInfo = tmpStr[j].Split(GlobalVars.TabToken[0] );
            // Rows with fewer than five columns are skipped instead of failing the load.
            if(lineInfo.Length >= 5){
                int storyID = int.Parse( lineInfo[0] );
                int roleID = int.Parse( lineInfo[1] );
                string textID = lineInfo[2];

                int unlockType = int.Parse(lineInfo[3]);
                string unlockLevels = lineInfo[4];

                // Only the first row of a story creates the item and reads columns 3 and 4; later
                // rows with that id only append a role and a text. For example, tab-separated rows
                // 1,3,T1,2,"5;6;" and 1,4,T2,0,"" give unlockType 2, levels [5, 6], roles [3, 4]
                // and texts [T1, T2].
                if(allResult[storyID] == null){
                    allResult[storyID] = new StoryItem();
                    //第一个设置unlocktype 就好
                    allResult[storyID]._unlockType = unlockType;
                    string[] levelsInfo=unlockLevels.Split(";"[0]);
                    if(levelsInfo.Length > 0) {
                        for(int k = 0 ; k < levelsInfo.Length ; k++){
                            // Blank pieces, such as the one after a trailing semicolon, are
                            // skipped rather than parsed.
                            if(levelsInfo[k].Trim().Length < 1){
                                continue;
                            }
                            allResult[storyID]._unlockLevelIDs.Add(int.Parse(levelsInfo[k]));
                        }
                    }  
                }

                allResult[storyID]._roleIDs.Add(roleID);
                allResult[storyID]._textIDs.Add(textID);
            }

        }

        return allResult;
	}

    /// <summary>
    /// Parses the integer in the first tab-separated column of one row.
    /// </summary>
    static private int GetStoryCount( string  info ) {
        string[] tmpstr = info.Split ( GlobalVars.TabToken[0] );
        return int.Parse( tmpstr[0] );
    }

}
