/*
 * Computes per-level NPC and drop statistics for levels 121 to 152 and writes them to the debug
 * log. InitializeLevel switches to style-test mode, loads each level's LDV3Data, records four of
 * its counts and runs the drop simulation _calTimes times. RunDropSimulation and its three Count
 * helpers add to shared equipment and material tallies, which InitializeLevel averages and then
 * zeroes before the next level. Thief material drops are counted separately and averaged locally.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

[Serializable()]
public class LevelDesignAnalyse:BaseLevelDesignExt
{
	/// <summary>
	/// Each of these seven lists gains one entry per analysed level, in level order, so the same
	/// index refers to the same level in all of them.
	/// </summary>
	List<int> _thiefNumber;
	List<int> _normalNpcHP;
	List<int> _allNpcExp;
	List<int> _normalNpcNumber;
	
	List<float> _normalEquipDropNumber;
	List<float> _normalMaterialDropNumber;
	
	List<float> _theifMaterialDropNumber;
		
	private LDV3Data _data;
	
	/// <summary>
	/// Running tallies filled by the three Count…Drops methods across all _calTimes runs of one
	/// level; InitializeLevel divides them and then zeroes them.
	/// </summary>
	private float _equipDropNum;
	private float _materialDropNum;
	
	/// <summary>
	/// Number of simulation runs averaged per level. It is a float, so the divisions in
	/// InitializeLevel keep fractions: 23 drops over 10 runs gives 2.3.
	/// </summary>
	private float _calTimes;
	
	private int _levelMode;
	
	[NonSerialized]
	private static int _modeLevelTest = 1;
	[NonSerialized]
	private static int _modeStyleTest = 2;
	
	public LevelDesignAnalyse()
	{
		// Starts in level-test mode, but InitializeLevel switches to style-test before any path is
		// built.
		_levelMode = 1;
		
		_destinationX = 999000;
		_cameraRightX = _levelRightX = 1000000;
		
		_levelLeftLock = false;
		_localPlayerBornX = -250;
		_localPlayerBornZ = 500;
		
		_sceneSuiteID = SceneData.fpq;
		
		_equipDropNum = 0;
		_materialDropNum = 0;
		
		_calTimes = 10;
		
		SuperDebug.Log(10,"LevelDesignAnalyse");
		
		// Reseeds LDRandom with a value drawn from LDRandom itself.
		LDRandom.SetSeed(LDRandom.Random());
	}
	
	/// <summary>
	/// Picks the resource path by mode. Level-test pads to three digits, so 7 gives Level007.
	/// Style-test uses format "10000", where the leading 1 is a literal and the four zeros pad, so
	/// 121 gives Level10121. Any other mode yields null.
	/// </summary>
	private string LDPathFormat(int s_)
	{
		if(_levelMode == _modeLevelTest)
			return String.Concat("Data/Levels/Level", s_.ToString("000"));
		else if(_levelMode == _modeStyleTest)
			return String.Concat("Data/Levels/Level", s_.ToString("10000"));
		
		return null;
	}
	
	/// <summary>
	/// One simulated play of the loaded level, covering normal NPCs, then elites, then small
	/// bosses. It never resets the shared tallies, so repeated calls sum across runs.
	/// </summary>
	public virtual void RunDropSimulation()
	{
		this.CountNormalNpcDrops();
		this.CountEliteNpcDrops();
		this.CountSmallBossDrops();
	}
	
	private void CountNormalNpcDrops()
	{
		int i,j;
		
		for(i=0; i<_data.__ne8546cc76760ca144478fd5a(); i++)
		{
			SuperDebug.Log(10,"GetANormalNpcInfo: " + i);
			NpcCreateInfoV3 npcData = _data.__nf9535535516e208e35e9c0e7();
			
			for(j=0; j<npcData.equipTypeList.Count; j++)
			{
				// Entries of type 3 or below count as equipment and type 4 as material; other
				// types are ignored. Elites and small bosses use the same rule.
				if(npcData.equipTypeList[j]<=3)
					_equipDropNum += 1;
			 
				if(npcData.equipTypeList[j]==4)
					_materialDropNum += 1;
			}
		}
	}
	
	private void CountEliteNpcDrops()
	{
		int i,j;
		
		for(i=0; i<_data.__nae592fea7a46588094901044(); i++)
		{
			SuperDebug.Log(10,"GetAEliteNpcInfo: " + i);
			NpcCreateInfoV3 npcData = _data.__n4e354948009000152409650b(i);
			
			for(j=0; j<npcData.equipTypeList.Count; j++)
			{
				if(npcData.equipTypeList[j]<=3)
					_equipDropNum += 1;
			 
				if(npcData.equipTypeList[j]==4)
					_materialDropNum += 1;
			}
		}
	}
	
	private void CountSmallBossDrops()
	{
		int i,j;
		
		for(i=0; i<_data.__nee9040f65c341855e070ff43(); i++)
		{
			SuperDebug.Log(10,"GetASmallBossNpcInfo: " + i);
			NpcCreateInfoV3 npcData = _data.__nd26b715881de3752c4e857a1(i);
			
			for(j=0; j<npcData.equipTypeList.Count; j++)
			{
				if(npcData.equipTypeList[j]<=3)
					_equipDropNum += 1;
				
				if(npcData.equipTypeList[j]==4)
					_materialDropNum += 1;
			}
		}
	}
	
	/// <summary>
	/// Counts only type-4 entries for the thief group and returns the count instead of adding to
	/// the shared fields, so the caller averages it on its own.
	/// </summary>
	private int CountThiefMaterialDrops()
	{
		
		int i,j,materialnum;
		 
		materialnum = 0;
		for(i=0; i<_data.__n70e34c863b2cd26829ca7eaf(); i++)
		{
			SuperDebug.Log(10,"GetAThiefInfo: " + i);
			NpcCreateInfoV3 npcData = _data.__n4a095b18e3bbcbddb68389e0();
			
			for(j=0; j<npcData.equipTypeList.Count; j++)
				if(npcData.equipTypeList[j]==4)
					materialnum += 1;
		}
		
		return materialnum;
	}
	
	
	
	/// <summary>
	/// Joins the values as "[a, b, c]" using each float's default string form; a null or empty list
	/// gives "[]".
	/// </summary>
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
	
	public override void InitializeLevel()
	{
		base.InitializeLevel();
		
		// Set before the loop, so every level here loads through the style-test path and the
		// two-argument LDV3Data constructor.
		_levelMode = _modeStyleTest;
		
		_thiefNumber = new List<int>();
		_normalNpcHP = new List<int>();
		_allNpcExp = new List<int>();
		_normalNpcNumber = new List<int>();
		
		_normalEquipDropNumber = new List<float>();
		_normalMaterialDropNumber = new List<float>();
		_theifMaterialDropNumber = new List<float>();
		
		int i,j; 
		
		// Levels 121 through 152 inclusive, 32 in total.
		for(i=121;i<=152;i++)
		{
			if(_levelMode == _modeLevelTest)
				this._data = new LDV3Data(LDPathFormat(i));
			else if(_levelMode == _modeStyleTest)
				this._data = new LDV3Data(LDPathFormat(i), true);
			
			_thiefNumber.Add(this._data.__n70e34c863b2cd26829ca7eaf());
			_normalNpcHP.Add((int)((float)this._data.__nddc33e37775dda87f02e504e()));
			_allNpcExp.Add((int)this._data.__n8d7f7d4d96368539325e532f());
			_normalNpcNumber.Add((int)this._data.__ne8546cc76760ca144478fd5a());
			
			float tmp_thief = 0;
			
			//计算
			for(j=0; j<_calTimes; j++)
			{
				
				// Each pass adds one run's drops to the shared tallies, while the thief count is
				// summed into the local total.
				this.RunDropSimulation();
				tmp_thief += this.CountThiefMaterialDrops();
				
			}
			
			tmp_thief /= _calTimes;
			
			// Average per play: 47 equipment entries over 10 runs gives 4.7.
			float equipDropPerPlay = _equipDropNum/_calTimes;
			float materialDropPerPlay = _materialDropNum/_calTimes;
			
			_normalEquipDropNumber.Add(equipDropPerPlay);
			_normalMaterialDropNumber.Add(materialDropPerPlay);
			
			_theifMaterialDropNumber.Add(tmp_thief);
			
			// Zeroing here keeps this level's drops out of the next level's averages.
			_equipDropNum = 0;
			_materialDropNum = 0;
			tmp_thief = 0;
		}
		
		SuperDebug.Log(10, "_thiefNumber=" + LDUtils.lbz(_thiefNumber));
		SuperDebug.Log(10, "_normalNpcHP=" + LDUtils.lbz(_normalNpcHP));
		SuperDebug.Log(10, "_allNpcExp=" + LDUtils.lbz(_allNpcExp));
		SuperDebug.Log(10, "_normalNpcNumber=" + LDUtils.lbz(_normalNpcNumber));
		
		
		SuperDebug.Log(10, "_normalEquipDropNumber=" + LevelDesignAnalyse.FormatFloatList(_normalEquipDropNumber));
		SuperDebug.Log(10, "_normalMaterialDropNumber=" + LevelDesignAnalyse.FormatFloatList(_normalMaterialDropNumber));
		SuperDebug.Log(10, "_theifMaterialDropNumber=" + LevelDesignAnalyse.FormatFloatList(_theifMaterialDropNumber));
	}

}
