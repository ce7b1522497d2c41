/*
 * Defines a test side-scrolling level whose waves come from a fixed script list handed to
 * SetMScripts. Spawns step along x: SpawnNpcA places a growing group plus an elite relative to
 * posX and then advances posX by 600 units. SpawnNpcB resets spawn points and timers and adds one
 * gun-skin monster at the same posX. A boss box sits near the right end, and the wave counts,
 * reward index and time limit are fixed values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class TestScrollLevel : BaseLevelDesignExt
{
	/// <summary>
	/// Current wave anchor in x; SpawnNpcA spawns relative to it and then advances it.
	/// </summary>
	public float posX = 1500;

	/// <summary>
	/// Number of normal NPCs in the next SpawnNpcA wave; it grows by one per call.
	/// </summary>
	public int WaveCount = 5;

	private int _hardLvl;

	private int _ldBornX = (-200);

	private int _ldRightBoundX = 9000;

	/// <summary>
	/// Script commands passed unchanged to SetMScripts in InitializeLevel.
	/// </summary>
	[NonSerialized]
	private static readonly UnityScript.Lang.Array _testLevelData = new UnityScript.Lang.Array(new string[] {
		"wt1",
		"sna1",
		"wt0",
		"wnl0",
		"snb1",
		"wx1500",
		"sna0",
		"wt0",
		"wnl0",
		"snb1",
		"wx2100",
		"sna0",
		"wt0",
		"wnl0",
		"snb1",
		"wx2700",
		"sna0",
		"wt0",
		"wnl0",
		"snb1",
		"wx3300",
		"sna0",
		"wt0",
		"wnl0",
		"snb1",
		"wx3900",
		"sna0",
		"wt0",
		"wnl0",
		"snb0",
		"wx4500",
		"sna0",
		"wt0",
		"wnl0",
		"snb0",
		"wx5100",
		"sna0",
		"wt0",
		"wnl0",
		"snb0",
		"wx5700",
		"sna0",
		"wt0",
		"wnl0",
		"snb0",
		"wx6300",
		"sna0",
		"wt0",
		"wnl0",
		"snb0",
		"wx6900",
		"sna0",
		"wt0",
		"wnl0",
		"snb0",
		"sd"
	});
	[NonSerialized]
	private const int _SMALL_LEVEL_ = 1;
	[NonSerialized]
	private const int _HARD_LEVEL_ = 2;
	[NonSerialized]
	private const int _MISSION_LEVEL_ = 3;
	[NonSerialized]
	private const int _BIG_BATTLE_LEVEL_ = 4;

	/// <summary>
	/// Right bound and camera limit are both 9000, with the destination one unit beyond. The player
	/// starts at x -200, midway between the lower and upper z bounds, and the left side is locked.
	/// </summary>
	public TestScrollLevel(int heroType, int hardLvl)
	{
		_hardLvl = hardLvl;
		SuperDebug.Log(10, "TestScrollLevel, init;");
		_sceneSuiteID = SceneData.TestScrollScene;
		_levelRightX = _cameraRightX = _ldRightBoundX;
		_destinationX = _ldRightBoundX + 1;
		_levelLeftLock = true;
		_localPlayerBornX = _ldBornX;
		_localPlayerBornZ = (GetLevelLowerZ() + GetLevelUpperZ()) / 2;
	}

	protected override void SpawnNpcA(int state)
	{
		// The first call spawns 5 NPCs at 1140 and an elite at 1200; posX then becomes 2100 and
		// the next call spawns 6.
		for (int count = WaveCount - 1; count >= 0; count--)
		{
			SpawnNpc(NPCData.Npc01Id, posX - 360f);
		}
		++WaveCount;
		SpawnEliteNpc(NPCData.Npc01Id, posX - 300f);
		// A nonzero state also places a scroll object at posX.
		if (state != 0)
		{
			_testLevelScrollObject((int)posX);
		}
		posX += 600f;
	}

	protected override void SpawnNpcB(int state)
	{
		// Does not advance posX, so it shares its anchor with the neighbouring SpawnNpcA call.
		ResetSpawnPoints();
		ResetSpawnTimers();
		SpawnSpecialNpc(true, posX - 300f);
		if (state != 0)
		{
			_testLevelScrollObject((int)posX);
		}
	}

	protected virtual void SpawnSpecialNpc(bool isGunSkin, float x)
	{
		float _minz = GetLevelLowerZ();
		float _maxz = GetLevelUpperZ();
		float z = UnityEngine.Random.Range(_minz, _maxz);
		float _xleft = x;
		List<int> _dt = new List<int>();
		if (isGunSkin)
		{
			_dt.Add(StaticObjectData.GunSkinDrop);
		}
		int _id = CreateSceneMonster((int)_xleft, (int)z, _dt, true);
	}

	protected virtual void SpawnNpc(int monsterType, float x)
	{
		SuperDebug.Log(10, "SpawnNpc");
		float _minz = GetLevelLowerZ();
		float _maxz = GetLevelUpperZ();
		float z = UnityEngine.Random.Range(_minz, _maxz);
		float _xleft = x;
		int id = SpawnNpc(monsterType, (int)_xleft, (int)z, null, null);
	}

	protected virtual void SpawnEliteNpc(int monsterType, float x)
	{
		SuperDebug.Log(10, "SpawnEliteNpc");
		float _minz = GetLevelLowerZ();
		float _maxz = GetLevelUpperZ();
		float z = UnityEngine.Random.Range(_minz, _maxz);
		float _xleft = x;
		List<int> customAI = new List<int>();
		customAI.Add(NPCData.npc40);
		SpawnNpc(monsterType, (int)_xleft, (int)z, customAI, null);
	}

	protected virtual void SpawnEliteNpcPair(int monsterType, float x, int add)
	{
		float _minz = GetLevelLowerZ();
		float _maxz = GetLevelUpperZ();
		float z = UnityEngine.Random.Range(_minz, _maxz);
		float _xleft = x;
		List<int> customAI = new List<int>();
		customAI.Add(add);
		customAI.Add(NPCData.npc40);
		SpawnNpc(monsterType, (int)_xleft, (int)z, customAI, null);
	}

	protected override void SpawnDropsAndEntities(int state)
	{
		Vector3 _tpos = GetBossSpawnPosition();
		int boxId = CreateStaticObject(StaticObjectData.BossBox, (int)_tpos.x, (int)_tpos.z);
	}

	/// <summary>
	/// z sits 70% of the way from the lower to the upper bound (280 for a 0 to 400 band), and x
	/// sits 500 units before the level end.
	/// </summary>
	protected virtual Vector3 GetBossSpawnPosition()
	{
		float _minz = GetLevelLowerZ();
		float _maxz = GetLevelUpperZ();
		return new Vector3
		{
			z = _maxz * 0.7f + _minz * 0.3f,
			x = GetLevelLength() - 500
		};
	}

	/// <summary>
	/// gatheredData is built after the base data and before the script loads.
	/// </summary>
	public override void InitializeLevel()
	{
		base.InitializeLevel();
		_initLbp();
		SetMScripts(_testLevelData);
	}

	public override void UpdateLevel()
	{
		base.UpdateLevel();
	}

	/// <summary>
	/// Level time starts at 0, and difficulty comes from the constructor's hardLvl.
	/// </summary>
	private void _initLbp()
	{
		this.gatheredData = new LevelDesignGatheredData();
		gatheredData.levelTime = 0;
		gatheredData.hardLevel = _hardLvl;
		gatheredData.levelType = MapGeneralLogicDataV2.LevelTypeTest;
	}

	/// <summary>
	/// Fixed limits: at most one wave, no minimum, reward index 0 and a time limit of 48.
	/// </summary>
	public override int GetMaxWaves()
	{
		return 1;
	}

	public override int GetMinWaves()
	{
		return 0;
	}

	public override int GetRewardIndex()
	{
		return 0;
	}

	public override int GetTimeLimit()
	{
		return 48;
	}
}
