/*
 * Drives the endless level. The constructor fixes a playfield whose right edge is 1600, with the
 * player born to the left of it. InitializeLevel resets the gathered stats and installs the TEST0
 * script set, and AdvanceDifficulty raises the hard level by one and installs that set again.
 * updateByItemDistance ignores its argument and spawns three item-carrying NPCs, one in each of
 * three x zones. Every spawn helper takes the same path: pick a random z between the level's lower
 * and upper z, pick an x from RollSpawnX, build a tag list, then pass these to SpawnNpc,
 * SpawnContainer, insertStaticObjectsInAGrid or CreateEnvGas.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class LevelDesignEndless : BaseLevelDesignExt
{
	private const int TYPE_ENVGAS = 1;
	private const int TYPE_ENVNOGGIN = 2;
	private const int TYPE_ENVSPRINGSHORT = 3;
	private const int TYPE_ENVICON = 4;
	
	/// <summary>
	/// Raw difficulty given to the constructor; it stays unchanged and feeds the gathered data and
	/// GetMapType.
	/// </summary>
	private int _levelRaw;
	private int _level;
	/// <summary>
	/// Working hard level; it starts at 10, grows only by one per AdvanceDifficulty, and indexes
	/// NPC_SMALL_RADIUS_RATIOS in SpawnGasHazard.
	/// </summary>
	private int _hardLvl;
	
	private int _ldBornX;
	private int _ldRightBoundX;
	private int[] _ldDestinationX;
	
	public LevelDesignEndless(int side, int hardRaw)
	{
		_ldBornX = -200;
		
		_ldRightBoundX = 1600;
		
		_ldDestinationX = new int[] { 580, 880, 1180 };
		
		_levelRaw 	= hardRaw;
		_hardLvl = 10;
		
		_sceneSuiteID = SceneData.SCENE_SUITE_ENDLESS;
		int nwRightBoundX = _ldRightBoundX;
		// The level and camera right edges share the fixed bound, and the destination sits one
		// past it, at 1601.
		_levelRightX = _cameraRightX = nwRightBoundX;
		_destinationX = nwRightBoundX + 1;
		_levelLeftLock = true;
		_localPlayerBornX = _ldBornX;
		// The player starts centred in depth; for example, a lower z of 100 and an upper z of 300
		// give 200.
		_localPlayerBornZ = (GetLevelLowerZ() + GetLevelUpperZ())/2;
	}
	
	/// <summary>
	/// Script keys applied when the level starts and again on every difficulty step.
	/// </summary>
	[NonSerialized]
	private static readonly UnityScript.Lang.Array TEST0 = new UnityScript.Lang.Array("wt1", "sna1", "wnl0");
	
	protected override void AdvanceDifficulty()
	{
		// Only the hard level changes here; the script set passed is the same one InitializeLevel
		// installs.
		++_hardLvl;
		SetMScripts(TEST0);
	}
	
	/// <summary>
	/// Each call adds one carrier in each of zones 1, 2 and 3, tagged with KindIndex06 followed by
	/// ITEM_CARRIER.
	/// </summary>
	protected override void updateByItemDistance(int itemDistance)
	{
		SpawnWithItems(NPCData.Npc20Id, 1, NPCData.KindIndex06);
		SpawnWithItems(NPCData.Npc20Id, 2, NPCData.KindIndex06);
		SpawnWithItems(NPCData.Npc20Id, 3, NPCData.KindIndex06);
	}
	
	/// <summary>
	/// Maps a zone index to a spawn x. Integer Random.Range excludes its max, so zone 1 gives
	/// 200–399, zone 2 gives 1000–1199, zone 3 gives 400–999 and zone 4 gives 200–1199; any other
	/// index, such as 0, returns exactly 750.
	/// </summary>
	protected virtual int RollSpawnX(int xIndex)
	{
		int lbx;
		
		switch(xIndex)
		{
		case 1:
			lbx = UnityEngine.Random.Range(200, 400);
			break;
		case 2:
			lbx = UnityEngine.Random.Range(1000, 1200);
			break;
		case 3:
			lbx = UnityEngine.Random.Range(400, 1000);
			break;
		case 4:
			lbx = UnityEngine.Random.Range(200, 1200);
			break;
		default:
			lbx = 750;
			break;
		}
			
		return lbx;
	}
	
	protected virtual void SpawnObstacleWithItemL(bool isEnveloped, int xIndex)
	{
		float lbz;
		float hbz;
		float z;
		int lbx;
		List<int> ldtc;
		
		lbz = GetLevelLowerZ();
		hbz = GetLevelUpperZ();
		// Float Random.Range includes both ends, and the later int cast truncates, so 250.7
		// becomes 250.
		z = UnityEngine.Random.Range(lbz, hbz);
		lbx = RollSpawnX(xIndex);
		
		ldtc = new List<int>();
		// When isEnveloped is false, the list passed on is empty rather than null.
		if(isEnveloped)
			ldtc.Add(StaticObjectData.ESW_SMALL_FOAM);
		
		SpawnContainer(lbx, (int)z, ldtc, true);
	}
	
	protected virtual void SpawnObstacleWithItemN(bool isEnveloped, int xIndex)
	{
		float lbz;
		float hbz;
		float z;
		int lbx;
		List<int> ldtc;
		
		lbz = GetLevelLowerZ();
		hbz = GetLevelUpperZ();
		z = UnityEngine.Random.Range(lbz, hbz);
		lbx = RollSpawnX(xIndex);
		
		ldtc = new List<int>();
		if(isEnveloped)
			ldtc.Add(StaticObjectData.ESW_HYPER_FOAM);
		
		SpawnContainer(lbx, (int)z, ldtc, true);
	}
	
	protected virtual void SpawnMixedStaticObjects(int xIndex)
	{
		float lbz;
		float hbz;
		float z;
		int lbx;
		
		List<int> ldtc;
		
		lbz = GetLevelLowerZ();
		hbz = GetLevelUpperZ();
		z = UnityEngine.Random.Range(lbz, hbz);
		lbx = RollSpawnX(xIndex);
		
		// Six tags in a fixed order, with coral three times, laid out by
		// insertStaticObjectsInAGrid from one rolled anchor point.
		ldtc = new List<int>();
		ldtc.Add(StaticObjectData.ESW_CORAL);
		ldtc.Add(StaticObjectData.ESW_CORAL);
		ldtc.Add(StaticObjectData.ESW_SMALL_FOAM);
		ldtc.Add(StaticObjectData.ESW_CORAL);
		ldtc.Add(StaticObjectData.ESW_SMALL_FOAM);
		ldtc.Add(StaticObjectData.ESW_HYPER_FOAM);
		
		insertStaticObjectsInAGrid(lbx, (int)z, ldtc);
	}
	
	protected virtual void SpawnPlain(int npcBigID, int xIndex)
	{
		float lbz;
		float hbz;
		float z;
		int lbx;
		
		lbz = GetLevelLowerZ();
		hbz = GetLevelUpperZ();
		z = UnityEngine.Random.Range(lbz, hbz);
		lbx = RollSpawnX(xIndex);
		
		// The NPC is passed no tag list, so it spawns untagged.
		SpawnNpc(npcBigID, lbx, (int)z, null, null);
	}
	
	/// <summary>
	/// Each repetition rolls its own x and z, so the copies scatter within the same zone.
	/// </summary>
	protected virtual void SpawnPlainRepeated(int npcBigID, int xIndex, int insertAmount)
	{
		for(int x = 0; x < insertAmount; ++x)
			SpawnPlain(npcBigID, xIndex);
	}
	
	protected virtual void insertMixedWithTwoNPCObjects(int npcBigID, int xIndex, int directionIndex)
	{
		float lbz;
		float hbz;
		float z;
		int lbx;
		
		List<int> ldtc;
		
		lbz = GetLevelLowerZ();
		hbz = GetLevelUpperZ();
		z = UnityEngine.Random.Range(lbz, hbz);
		lbx = RollSpawnX(xIndex);
		
		ldtc = new List<int>();
		ldtc.Add(directionIndex);
		
		SpawnNpc(npcBigID, lbx, (int)z, ldtc, null);
	}
	protected virtual void insertMixedWithTwoNPCObjectsSGrid(int npcBigID, int xIndex, int directionIndex, int insertAmount)
	{
		// As with SpawnPlainRepeated, every copy gets a fresh position but the same single
		// direction tag.
		for(int x = 0; x < insertAmount; ++x)
			insertMixedWithTwoNPCObjects(npcBigID, xIndex, directionIndex);
	}
	
	/// <summary>
	/// The SpawnWithItems overloads differ only in how many direction indices come first;
	/// ITEM_CARRIER is always appended last. For example, (id, 2, a, b) yields the tags [a, b,
	/// ITEM_CARRIER] at an x in 1000–1199.
	/// </summary>
	protected virtual void SpawnWithItems(int npcBigID, int xIndex)
	{
		float lbz;
		float hbz;
		float z;
		int lbx;
		
		List<int> ldtc;
		
		lbz = GetLevelLowerZ();
		hbz = GetLevelUpperZ();
		z = UnityEngine.Random.Range(lbz, hbz);
		lbx = RollSpawnX(xIndex);
		
		ldtc = new List<int>();
		ldtc.Add(NPCData.ITEM_CARRIER);
		
		SpawnNpc(npcBigID, lbx, (int)z, ldtc, null);
	}
	
	protected virtual void SpawnWithItems(int npcBigID, int xIndex, int directionIndex)
	{
		float lbz;
		float hbz;
		float z;
		int lbx;
		
		List<int> ldtc;
		
		lbz = GetLevelLowerZ();
		hbz = GetLevelUpperZ();
		z = UnityEngine.Random.Range(lbz, hbz);
		lbx = RollSpawnX(xIndex);
		
		ldtc = new List<int>();
		ldtc.Add(directionIndex);
		ldtc.Add(NPCData.ITEM_CARRIER);
		
		SpawnNpc(npcBigID, lbx, (int)z, ldtc, null);
	}
	
	protected virtual void SpawnWithItems(int npcBigID, int xIndex, int directionIndex, int directionIndex2)
	{
		float lbz;
		float hbz;
		float z;
		int lbx;
		
		List<int> ldtc;
		
		lbz = GetLevelLowerZ();
		hbz = GetLevelUpperZ();
		z = UnityEngine.Random.Range(lbz, hbz);
		lbx = RollSpawnX(xIndex);
		
		ldtc = new List<int>();
		ldtc.Add(directionIndex);
		ldtc.Add(directionIndex2);
		ldtc.Add(NPCData.ITEM_CARRIER);
		
		SpawnNpc(npcBigID, lbx, (int)z, ldtc, null);
	}
	
	protected virtual void SpawnWithItems(int npcBigID, int xIndex, int directionIndex, int directionIndex2, int directionIndex3)
	{
		float lbz;
		float hbz;
		float z;
		int lbx;
		
		List<int> ldtc;
		
		lbz = GetLevelLowerZ();
		hbz = GetLevelUpperZ();
		z = UnityEngine.Random.Range(lbz, hbz);
		lbx = RollSpawnX(xIndex);
		
		ldtc = new List<int>();
		ldtc.Add(directionIndex);
		ldtc.Add(directionIndex2);
		ldtc.Add(directionIndex3);
		ldtc.Add(NPCData.ITEM_CARRIER);
		
		SpawnNpc(npcBigID, lbx, (int)z, ldtc, null);
	}
	
	protected virtual void SpawnWithItems(int npcBigID, int xIndex, int directionIndex, int directionIndex2, int directionIndex3, int directionIndex4)
	{
		float lbz;
		float hbz;
		float z;
		int lbx;
		
		List<int> ldtc;
		
		lbz = GetLevelLowerZ();
		hbz = GetLevelUpperZ();
		z = UnityEngine.Random.Range(lbz, hbz);
		lbx = RollSpawnX(xIndex);
		
		ldtc = new List<int>();
		ldtc.Add(directionIndex);
		ldtc.Add(directionIndex2);
		ldtc.Add(directionIndex3);
		ldtc.Add(directionIndex4);
		ldtc.Add(NPCData.ITEM_CARRIER);
		
		SpawnNpc(npcBigID, lbx, (int)z, ldtc, null);
	}
	
	/// <summary>
	/// Unlike the obstacle helpers, this passes null rather than an empty list as the tag list, and
	/// it uses wtIndex as the x zone.
	/// </summary>
	protected override void SpawnScatter(int wtIndex)
	{
		float lbz;
		float hbz;
		float z;
		int lbx;
		
		lbz = GetLevelLowerZ();
		hbz = GetLevelUpperZ();
		z = UnityEngine.Random.Range(lbz, hbz);
		lbx = RollSpawnX(wtIndex);
		
		SpawnContainer(lbx, (int)z, null, true);
	}
	
	protected override void SpawnScatterRepeated(int wtIndex, int insertAmount)
	{
		for(int x = 0; x < insertAmount; ++x)
			SpawnScatter(wtIndex);
	}
	
	protected virtual void SpawnGasHazard(int xIndex)
	{
		float lbz;
		float hbz;
		float z;
		int lbx;
		
		lbz = GetLevelLowerZ();
		hbz = GetLevelUpperZ();
		z = UnityEngine.Random.Range(lbz, hbz);
		lbx = RollSpawnX(xIndex);
		
		// The gas lasts DefaultDuration scaled by the ratio at the current hard level, so the
		// ratio array needs an entry for every level reached; past its end, the lookup throws.
		CreateEnvGas(lbx, (int)z, (DynamicObjectData.DefaultDuration * NPCData.NPC_SMALL_RADIUS_RATIOS[GetHardLevel()]));
	}
	
	public override void InitializeLevel()
	{
		// Base setup runs first, then gatheredData is replaced before the scripts are set.
		base.InitializeLevel();
		InitGatheredData();
		
		SetMScripts(TEST0);
	}
	
	public override void UpdateLevel()
	{
		base.UpdateLevel();
	}
	
	/// <summary>
	/// Builds a fresh record on each call: time zero, the raw difficulty as the hard level, and the
	/// endless level type.
	/// </summary>
	private void InitGatheredData()
	{
		LevelDesignGatheredData tempGatheredData = new LevelDesignGatheredData();
		gatheredData = tempGatheredData;
		gatheredData.levelTime = 0;
		gatheredData.hardLevel = _levelRaw;
		gatheredData.levelType = MapGeneralLogicDataV2.RND_LEVEL_ENDLESS;
	}
	
	public override int GetHardLevel()
	{
		return _hardLvl;
	}
	public override int GetMapType()
	{
		// Derived from the raw difficulty, not from the growing _hardLvl.
		return MapGeneralLogicDataV2.getProgressLevel(_levelRaw);
	}
	
	public override int GetLevelCapacity()
	{
		// Both caps are constants and do not change with difficulty.
		return 40;
	}
	public override int GetNpcCap()
	{
		return 48;
	}

}
