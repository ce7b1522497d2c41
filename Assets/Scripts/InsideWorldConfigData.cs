/*
 * Loads the inside-world settings from a JSON asset into static fields, then reads two
 * tab-separated tables: one of challenges and one of per-stage metadata. LoadConfig must run
 * first. It passes the chapter-enabled flag to InsideWorldGeneralLogic, and LoadChallenges and
 * LoadWorldMetaData do nothing unless that flag is on. It also fills Branches, which FindBranch
 * searches. Later, ApplyWorldMetaData and ApplyWorldMetaFlags swap entries in the level array from
 * MapGeneralLogicV2.GetAllLevels for clones built from the stored metadata of the selected
 * chapter, so _MetaDatas must already be loaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;


[Serializable]
public class InsideWorldConfigData
{
	[NonSerialized]
	public static int[] StegeMapSourceIds;
	[NonSerialized]
	public static int MinLevel;
	[NonSerialized]
	public static int CanSeeLevel;
	[NonSerialized]
	public static List<int> InsideInfiniteIconSplit;
	[NonSerialized]
	public static List<float> ChallengesCompleteRatios;
	[NonSerialized]
	public static bool UseLevelEncounter;
	[NonSerialized]
	public static SafeList<InsideChallengeItem> InsideChallengeItems;
	[NonSerialized]
	public static SafeList<InsideWorldConfigDataBranch> Branches;
	[NonSerialized]
	private static List<InsideWorldMetaData> _MetaDatas;

 	public static void LoadConfig ()
	{
		TextAsset txt = AssetBundleData.LoadAsset ("Data/InsideWorldConfigData") as TextAsset;
		SimpleJSON.JSONNode node = SimpleJSON.JSON.Parse (txt.text);
		// These two flags are not kept here; they are handed to InsideWorldGeneralLogic below.
		bool isEnable = (node ["IS_ENABLE"].AsBool);
		bool isInfiniteOpened =  (node ["IS_INFINITE_OPENED"].AsBool);
		MinLevel = (node ["MIN_LEVEL"].AsInt);
		CanSeeLevel = (node["CAN_SEE_LEVEL"].AsInt);
		UseLevelEncounter = (node["USE_LEVEL_ENCOUNTER"].AsBool);
		
		// This must happen before LoadChallenges and LoadWorldMetaData at the end, because both
		// return early unless the chapter is opened.
		InsideWorldGeneralLogic.SetChapterOpened (isEnable);
		InsideWorldGeneralLogic.SetDailyFlag(isInfiniteOpened);

		// GetMapIdCount is an inclusive range, and one extra slot is added. For example, begin 10
		// and end 14 give 5 + 1 = 6 values read from STEGE_MAP_SOURCE_ID.
		int count = GetMapIdCount() +1;
		StegeMapSourceIds = new int[count];
		for(int i = 0; i < count ; i++)
			StegeMapSourceIds[i] = node["STEGE_MAP_SOURCE_ID"][i].AsInt;
		
		// Unlike the source ids, these lists take their size from the JSON array's own length.
		count = node["INSIDE_INFINITE_ICON_SPLIT"].Count;
		InsideInfiniteIconSplit = new List<int>();
		for(int i = 0;i < count;i++)
			InsideInfiniteIconSplit.Add (node["INSIDE_INFINITE_ICON_SPLIT"] [i].AsInt);

		count = node["CHALLENGES_COMPLETE_RATIO"].Count;
		ChallengesCompleteRatios = new List<float>();
		for(int i = 0;i < count;i++)
			ChallengesCompleteRatios.Add(node["CHALLENGES_COMPLETE_RATIO"] [i].AsFloat);
		
					
		LoadBranchs(node);
		LoadChallenges ();
		LoadWorldMetaData ();
	}
	
	
	/// <summary>
	/// Builds one branch object for each element of the "Branchs" array (spelled that way in the
	/// data) and appends them in file order.
	/// </summary>
	private static void LoadBranchs(SimpleJSON.JSONNode node)
	{
		int COUNT = node["Branchs"].Count;
		Branches = new SafeList<InsideWorldConfigDataBranch>();
		
		for(int i = 0; i < COUNT; i++)
		{
			SimpleJSON.JSONNode branchNode = node["Branchs"][i];
			InsideWorldConfigDataBranch configData = new InsideWorldConfigDataBranch();
			
			configData.WORLD_LINE_ID = branchNode["WORLD_LINE_ID"].AsInt;
			configData.RESET_INFINITE_COST = branchNode["RESET_INFINITE_COST"].AsInt;
			configData.WORLD_LINE_EXP_RATIO = branchNode["WORLD_LINE_EXP_RATIO"].AsFloat;
			configData.WORLD_LINE_SOFT_COIN_RATIO = branchNode["WORLD_LINE_SOFT_COIN_RATIO"].AsFloat;
			configData.WORLD_LINE_INFINITE_RATIO_MULTIPLE = branchNode["WORLD_LINE_INFINITE_RATIO_MULTIPLE"].AsFloat;
			configData.WORLD_LINE_INFINITE_COSTUME_LIMIT = branchNode["WORLD_LINE_INFINITE_COSTUME_LIMIT"].AsInt;
			configData.WORLD_LINE_INFINITE_WEAPON_LIMIT = branchNode["WORLD_LINE_INFINITE_WEAPON_LIMIT"].AsInt;
			configData.WORLD_LINE_INFINITE_SKILL_LIMIT = branchNode["WORLD_LINE_INFINITE_SKILL_LIMIT"].AsInt;
			configData.WORLD_LINE_INFINITE_POINT_RATIO = new SafeFloat(branchNode["WORLD_LINE_INFINITE_POINT_RATIO"].AsFloat);
			
			int ARRAY_COUNT = 0;
			
			ARRAY_COUNT = branchNode["INSIDE_INFINITE_MAP_ID"].Count;
			// Elements are written by index j rather than added, so each SafeList matches its JSON
			// array position for position.
			configData.INSIDE_INFINITE_MAP_ID = new SafeList<int>(ARRAY_COUNT);
			for(int j = 0; j < ARRAY_COUNT; j++)
			{
				configData.INSIDE_INFINITE_MAP_ID[j] = branchNode["INSIDE_INFINITE_MAP_ID"][j].AsInt;
			}
			
			
			ARRAY_COUNT = branchNode["INSIDE_INFINITE_MODE"].Count;
			configData.INSIDE_INFINITE_MODE = new SafeList<int>(ARRAY_COUNT);
			for(int j = 0; j < ARRAY_COUNT; j++)
			{
				configData.INSIDE_INFINITE_MODE[j] = branchNode["INSIDE_INFINITE_MODE"][j].AsInt;
			}
			
			
			ARRAY_COUNT = branchNode["INSIDE_INFINITE_HADLEVEL_ADD"].Count;
			configData.INSIDE_INFINITE_HADLEVEL_ADD = new SafeList<int>(ARRAY_COUNT);
			for(int j = 0; j < ARRAY_COUNT; j++)
			{
				configData.INSIDE_INFINITE_HADLEVEL_ADD[j] = branchNode["INSIDE_INFINITE_HADLEVEL_ADD"][j].AsInt;
			}
			
			
			ARRAY_COUNT = branchNode["INSIDE_INFINITE_ENV"].Count;
			configData.INSIDE_INFINITE_ENV = new SafeList<int>(ARRAY_COUNT);
			for(int j = 0; j < ARRAY_COUNT; j++)
			{
				configData.INSIDE_INFINITE_ENV[j] = branchNode["INSIDE_INFINITE_ENV"][j].AsInt;
			}
			
			
			ARRAY_COUNT = branchNode["INSIDE_STAGE_UNLOCK_SNUM"].Count;
			configData.INSIDE_STAGE_UNLOCK_SNUM = new SafeList<int>(ARRAY_COUNT);
			for(int j = 0; j < ARRAY_COUNT; j++)
			{
				configData.INSIDE_STAGE_UNLOCK_SNUM[j] = branchNode["INSIDE_STAGE_UNLOCK_SNUM"][j].AsInt;
			}
			

			Branches.Add(configData);
		}
	}

	/// <summary>
	/// Each table row after the header becomes one InsideWorldMetaData, tied to the level at that
	/// row's map id.
	/// </summary>
	public static void LoadWorldMetaData()
	{
		if(!InsideWorldGeneralLogic.IsChapterOpened())
			return;

		_MetaDatas = new List<InsideWorldMetaData>();

		int i = 0;
		int j = 0;

		TextAsset txt = AssetBundleData.LoadAsset ("Data/InsideWorldData") as TextAsset;
		string[] fline = txt.text.Split (GlobalVars.NewlineToken [0]);
		
		// Finds the first empty line. Rows 1 to i-1 are then parsed. For example, with lines
		// header, A, B and an empty line, i is 3 and line_num is 2. If no line is empty, every
		// line after the header is parsed.
		for(i = 0; i < fline.Length; i++)
		{
			if(fline[i].Length < 1)
			{
				break;
			}
		}
			
		int line_num = i - 1;
		string[] tmp = null;
		LevelMetaDataV2[] allGameMaps = MapGeneralLogicV2.GetAllLevels();
		
		for (i = 1; i <= line_num ; i++)
		{
			tmp = fline[i].Split (GlobalVars.TabToken[0]);
			
			int stageId = int.Parse (tmp[0]);
			int worldId = int.Parse (tmp[1]);
			int mapId = int.Parse (tmp[2]);
			int hideLevel = int.Parse (tmp[3]);
			int minLevel = int.Parse (tmp[4]);
			int monsterLevel= int.Parse (tmp[5]);
			int monsterLevelRand= int.Parse (tmp[6]);
			int actionId = int.Parse (tmp[7]);
			int soundSource = int.Parse (tmp[8]);
			string bgClimate = tmp[9];
			int bgActionId = int.Parse (tmp[10]);
			
			// Encounter ids start at column 12, one column for each count. The fixed columns pick
			// up again at 16 whatever the count is.
			int encounterCount = int.Parse (tmp[11]);
			List<int> encounterList = new List<int> (encounterCount);
			for(j=0; j<encounterCount;j++)
				encounterList.Add(int.Parse (tmp[12 + j]));

			// Column 16 does two jobs: it is the lower bound of LevelEncounter and it is also
			// PrerequisiteLevel. Column 17 is the upper bound.
			int levelEncounter = int.Parse (tmp[16]);
			
			Vector2 monsterLevelMinMax = new Vector2 ((float) levelEncounter, (float) int.Parse (tmp[17]));

			//AFPInfo
			List<int> afpInfo = new List<int>();
			// Columns 18 to 20 hold AFP values. Only positive ones are kept, so afpInfo has
			// between zero and three entries.
			for (j=0; j<3; j++)
			{
				if (int.Parse(tmp[18+j]) > 0)
					afpInfo.Add (int.Parse(tmp[18+j]));
			}

			int mapClimateId = int.Parse (tmp[21]);
			// Columns 22 to 36 and column 39 are not read.
			int cameraType = int.Parse (tmp[37]);
			int worldType = int.Parse (tmp[38]);
			int spawnUponTouch = int.Parse (tmp[40]); 

			// mapId is used directly as an index into the level array. NameId below is built from
			// the brief-level prefix plus stageId.
			InsideWorldMetaData newMD = new InsideWorldMetaData(allGameMaps[mapId], stageId, worldId, hideLevel, afpInfo, mapClimateId);
			  newMD.StrSourceId = soundSource;
			  newMD.BgClimate = bgClimate;
			  newMD.ActionId = actionId;
			  newMD.MinLevel = minLevel;
			  newMD.MonsterLevel = monsterLevel;
			  newMD.MonsterLevelRand = monsterLevelRand;
			  newMD.MonsterEncounter = encounterList;
			  newMD.LevelEncounter = monsterLevelMinMax;
			  newMD.NameId = MapGeneralLogicDataV2.BRIEF_LEVEL_PREFIX_INT + stageId;
			  newMD.PrerequisiteLevel = levelEncounter;
			  newMD.SpawnUponTouch = spawnUponTouch;
			  newMD.CameraType = cameraType;
			  newMD.WorldType = worldType;
			
			  _MetaDatas.Add(newMD);
		}
	}

	/// <summary>
	/// Reads the challenge table in the same layout: a header line, then rows up to the first empty
	/// line.
	/// </summary>
	public static void LoadChallenges()
	{
		if(!InsideWorldGeneralLogic.IsChapterOpened())
			return;
		
		TextAsset txt = AssetBundleData.LoadAsset ("Data/InsideChallengeData") as TextAsset;
		string[] fline = txt.text.Split (GlobalVars.NewlineToken [0]);
		int i = 0;

		for(i = 0; i < fline.Length; i++)
		{
			if(fline[i].Length < 1)
			{
				break;
			}
		}
		
		int line_num = i - 1;
		string[] tmp = null;
		// Sized to line_num + 1 because each item is stored at the position given by its own id,
		// not in row order.
		InsideChallengeItems = new SafeList<InsideChallengeItem>(line_num + 1);

		for (i = 1; i <= line_num ; i++)
		{
			tmp = fline[i].Split (GlobalVars.TabToken[0]);

			int id = int.Parse (tmp[0]);
			int index = int.Parse (tmp[1]);
			int type = int.Parse (tmp[2]);
			int param = int.Parse (tmp[3]);
			string complete = tmp[4];
			int score = int.Parse (tmp[5]);

			InsideChallengeItems[id] = new InsideChallengeItem(id, index, type, param, complete, score);
		}
	}

	/// <summary>
	/// For every inside or inside-infinite level, looks up stored metadata for the selected chapter
	/// and the same level id. If it finds one, it writes a clone carrying the stored values back
	/// into the array at that level id.
	/// </summary>
	public static void ApplyWorldMetaData()
	{
		int stageBranchId = InsideWorldGeneralLogic.GetSelectedChapter();
		int stageId = InsideWorldGeneralLogic.GetWorldLine();

		LevelMetaDataV2[] maps = MapGeneralLogicV2.GetAllLevels();
		
		foreach(LevelMetaDataV2 md in maps)
		{
			if(md != null && (md.IsInsidePage () || md.IsInsideInfinitePage ()))
			{	
				InsideWorldMetaData oldMD = GetMetaData (stageBranchId, md.GetLvMetaId());
				if(oldMD != null)
				{
					InsideWorldMetaData newMD = InsideWorldMetaData.Clone(md, oldMD.StrSourceId, stageBranchId, oldMD.MinLevel, oldMD.MonsterLevel, oldMD.MonsterLevelRand);

					newMD.ActionId = oldMD.ActionId;
					newMD.BgClimate = oldMD.BgClimate;
					newMD.CameraType = oldMD.CameraType;
					newMD.resetFinishChallengeCount = oldMD.resetFinishChallengeCount;
					newMD.LockedStageCount = oldMD.LockedStageCount;
					newMD.MonsterEncounter = oldMD.MonsterEncounter;
					newMD.MapClimateId = oldMD.MapClimateId;
					newMD.NameId = oldMD.NameId;
					newMD.PrerequisiteLevel = oldMD.PrerequisiteLevel;
					newMD.AFP_INFO = oldMD.AFP_INFO;
					newMD.ScoreMessageId = oldMD.ScoreMessageId;
					newMD.SpawnUponTouch = oldMD.SpawnUponTouch;
					newMD.LevelEncounter = oldMD.LevelEncounter;

					maps[md.GetLvMetaId()] = newMD;
				}
			}
		}
	}

	/// <summary>
	/// Same replacement as ApplyWorldMetaData, but the clone carries only the constructor values,
	/// and spawning on touch is always forced to SPAWN_IGNORE_TOUCH.
	/// </summary>
	public static void ApplyWorldMetaFlags()
	{
		int stageBranchId = InsideWorldGeneralLogic.GetSelectedChapter();
		int stageId = InsideWorldGeneralLogic.GetWorldLine();
		
		LevelMetaDataV2[] maps = MapGeneralLogicV2.GetAllLevels();
		
		foreach(LevelMetaDataV2 md in maps)
		{
			if(md != null && (md.IsInsidePage () || md.IsInsideInfinitePage ()))
			{	
				InsideWorldMetaData oldMD = GetMetaData (stageBranchId, md.GetLvMetaId());
				if(oldMD != null)
				{	
					InsideWorldMetaData newMD = InsideWorldMetaData.Clone(md, oldMD.StrSourceId, stageBranchId, oldMD.MinLevel, oldMD.MonsterLevel, oldMD.MonsterLevelRand);
					newMD.SpawnUponTouch = MapGeneralLogicDataV2.SPAWN_IGNORE_TOUCH;
					maps[md.GetLvMetaId()] = newMD;
				}
			}
		}
	}
	
	/// <summary>
	/// Linear scan that returns the first entry matching both the branch and the level id, or null
	/// if none matches.
	/// </summary>
	private static InsideWorldMetaData GetMetaData(int stageBranchId, int id)
	{
		foreach(InsideWorldMetaData metaData in _MetaDatas)
		{
			if(metaData.StageBranchId == stageBranchId )
				if(metaData.GetLvMetaId() == id)
					return metaData;
		}
		return null;
	}

	/// <summary>
	/// Inclusive count: begin 10 and end 14 give 14 - 10 + 1 = 5.
	/// </summary>
	public static int GetMapIdCount()
	{
		return (MapGeneralLogicDataV2.STEGE_MAP_END_ID - MapGeneralLogicDataV2.STEGE_MAP_BEGIN_ID + 1);
	}

	/// <summary>
	/// Returns the first branch whose WORLD_LINE_ID matches, or null if none does. Branches must
	/// already be loaded.
	/// </summary>
	public static InsideWorldConfigDataBranch FindBranch(int worldLineId)
	{
		int i;
		int count = Branches.Count;
		for ( i = 0; i < count; i++)
		{
			if(Branches[i].WORLD_LINE_ID == worldLineId)
				return Branches[i];
		}
		return null;
	}
}
