/*
 * Gathers NPC statistics for stages 1 to maxProgress of one world line. InitializeLevel reads an
 * analysis JSON asset to get the world line and the stage count. For each stage it takes a map ID,
 * a wave mode and a hard-level offset from that line's config branch, loads the level data with
 * those settings and records four values. The lists are logged with their summed experience.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

[Serializable()]
public class LevelDesignAnalyseInsideInfinite:BaseLevelDesignExt
{
	List<int> _numWaves;
	List<int> _normalNpcHP;
	List<int> _allNpcExp;
	List<int> _allNpcNumber;
	
	private LDV3Data _data;
	
	private JSONNode _analyseData;
	
	private int _worldLineID;
	
	private InsideWorldConfigDataBranch _insideWorldConfig;
	
	public LevelDesignAnalyseInsideInfinite()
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
	/// Format "30000" is a literal 3 followed by four padded digits, so map 42 gives Level30042.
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
	        var index = 0;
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
	
	/// <summary>
	/// Adds up the per-stage experience values; an empty list gives 0.
	/// </summary>
	public virtual int SumAllNpcExp()
	{
		int __Exp = 0;
		
		for(int index=0; index<_allNpcExp.Count; index++)
		{
			__Exp += _allNpcExp[index];
		}
		
		return __Exp;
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
		int waiveId;
		
		// Stages run from 1 to maxProgress inclusive, so the branch's INSIDE_INFINITE_* arrays
		// need at least maxProgress + 1 elements; index 0 is not read here.
		for(i=1; i<=_analyseData["maxProgress"].AsInt; i++) {
			//init _worldLineID
			_worldLineID = _analyseData["worldLine"].AsInt;
			
			_insideWorldConfig = InsideWorldConfigData.FindBranch( _worldLineID );
			// Hard level is the world line's base plus this stage's offset: base 5 and offset 3
			// give 8.
			hardLevel = _analyseData["baseHardLevel"][_worldLineID].AsInt + _insideWorldConfig.INSIDE_INFINITE_HADLEVEL_ADD[i];
			
			levelId = _insideWorldConfig.INSIDE_INFINITE_MAP_ID[i];
			waiveId = _insideWorldConfig.INSIDE_INFINITE_MODE[i];
			
			this._data = new LDV3Data(LDPathFormat(levelId), 
				true, 
				waiveId, 
				0,
				hardLevel, 
				MapGeneralLogicDataV2.izv);
			
			// All four lists gain one entry per stage, so their indices line up.
			_numWaves.Add(this._data.__n084fed08b978af4d7d196a74());
			_normalNpcHP.Add((int)((float)this._data.__nddc33e37775dda87f02e504e()));
			_allNpcExp.Add((int)this._data.__n8d7f7d4d96368539325e532f());
			_allNpcNumber.Add((int)this._data.__n951a5261ad98036aba4de65a());
		}
		
		SuperDebug.Log(10, "_numWaves=" + LDUtils.lbz(_numWaves));
		SuperDebug.Log(10, "_normalNpcHP=" + LDUtils.lbz(_normalNpcHP));
		SuperDebug.Log(10, "_allNpcExp=" + LDUtils.lbz(_allNpcExp));
		SuperDebug.Log(10, "_allNpcNumber=" + LDUtils.lbz(_allNpcNumber));
		SuperDebug.Log(10, "GetAllEXP = " + SumAllNpcExp());
	}

}
