/*
 * Gathers NPC statistics for a range of level IDs on one world line. InitializeLevel reads the
 * world line and its begin and end level IDs from an analysis JSON asset. It resolves each ID to
 * its metadata, which supplies the hard level, wave mode and map ID. It then loads the map data
 * with a fixed treasure type and records wave count, HP, experience and NPC count, logging the
 * four lists at the end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

[Serializable()]
public class LevelDesignAnalyseInsideWorld:BaseLevelDesignExt
{
	List<int> _numWaves;
	List<int> _normalNpcHP;
	List<int> _allNpcExp;
	List<int> _allNpcNumber;
	
	private LDV3Data _data;
	
	private JSONNode _analyseData;
	
	public LevelDesignAnalyseInsideWorld()
	{
		_destinationX = 999000;
		_cameraRightX = _levelRightX = 1000000;
		
		_levelLeftLock = false;
		_localPlayerBornX = -250;
		_localPlayerBornZ = 500;
		
		_sceneSuiteID = SceneData.fpq;
		
		SuperDebug.Log(10, "LevelDesignAnalyseInsideWorld");
		
		LDRandom.SetSeed(LDRandom.Random());
	}
	
	/// <summary>
	/// A literal 3 followed by four padded digits, so map 7 gives Level30007.
	/// </summary>
	private string LDPathFormat(int s_)
	{
		string pathStr = String.Concat("Data/Levels/Level", s_.ToString("30000"));
		return pathStr;
	}
	
	//for debug test
	public static string FormatFloatList(List<float> self_)
	{
	    string output = "[";
	    if (!System.Object.ReferenceEquals(self_, null)) {
	        int index = 0;
	        while (index < self_.Count) {
	            if (index > 0) {
	                output += ", ";
	            }
	            output += self_[index];
	            index++;
	        }
	    }
	    output += "]";
	    return output;
	}
	
	public override void InitializeLevel()
	{
		base.InitializeLevel();
		
		string jsonPath = "Data/Levels/LevelAnalyse/InsideWorldAnalyse";
		
		SuperDebug.Log(10,"Loading file :" + jsonPath);
		 
		// The asset must exist and be a TextAsset; otherwise the as-cast yields null and reading
		// .text throws NullReferenceException.
		TextAsset textFile = AssetBundleData.LoadAsset(jsonPath) as TextAsset;
			
		_analyseData = JSON.Parse( textFile.text );
		SuperDebug.Log( 10, string.Empty + jsonPath + " loaded. " );
		
		_numWaves = new List<int>();
		_normalNpcHP = new List<int>();
		_allNpcExp = new List<int>();
		_allNpcNumber = new List<int>();
		
		
		int i,levelId;
		int hardLevel;
		int treasureType;
		
		int waiveId;
		
		int __worldLineId = _analyseData["worldLine"].AsInt;
		
		
		// Both bounds are inclusive and indexed by world line, so begin 10 and end 12 analyse
		// three levels.
		for(i=_analyseData["beginLevelID"][__worldLineId].AsInt; i<=_analyseData["endLevelID"][__worldLineId].AsInt; i++) {
			// The ID is narrowed to short for the lookup. A result that isn't an
			// InsideWorldMetaData comes back null, and the next line then throws.
			InsideWorldMetaData __insideWorldMetaData = MapGeneralLogicV2.FindLevelById((short)(i)) as InsideWorldMetaData;
			
			hardLevel = ((LevelMetaDataV2)__insideWorldMetaData).__nf9535535516e208e35e9c0e7(MapGeneralLogicDataV2.jbp);
			
			waiveId = __insideWorldMetaData.__n77adfc95029e73b173f60e55();
			levelId = __insideWorldMetaData.__ne77b9a9ae9e30b0dbdb6f510();
			// Treasure type is the same constant for every level, while the hard level comes from
			// each level's metadata.
			treasureType = MapGeneralLogicDataV2.izu;
			
			this._data = new LDV3Data(LDPathFormat(levelId), 
				true, 
				waiveId, 
				0,
				hardLevel, 
				treasureType);
			
			// One entry per level ID in ascending order, so the four lists stay index-aligned.
			_numWaves.Add(this._data.__n084fed08b978af4d7d196a74());
			_normalNpcHP.Add((int)((float)this._data.__nddc33e37775dda87f02e504e()));
			_allNpcExp.Add((int)this._data.__n8d7f7d4d96368539325e532f());
			_allNpcNumber.Add((int)this._data.__n951a5261ad98036aba4de65a());
		}
		
		SuperDebug.Log(10, "_numWaves=" + LDUtils.lbz(_numWaves));
		SuperDebug.Log(10, "_normalNpcHP=" + LDUtils.lbz(_normalNpcHP));
		SuperDebug.Log(10, "_allNpcExp=" + LDUtils.lbz(_allNpcExp));
		SuperDebug.Log(10, "_allNpcNumber=" + LDUtils.lbz(_allNpcNumber));
	}

}
