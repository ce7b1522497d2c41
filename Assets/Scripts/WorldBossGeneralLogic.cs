using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The world boss the server last sent (id, health, full health, start and end time, coins), the
/// boss before it, and the rankings of today and of the last boss.
/// </summary>
[Serializable]
public class WorldBossGeneralLogic
{
	// Rankings: the top players and the player's own neighbourhood, of today and of the last boss.
	[NonSerialized]
	public static int RANK_TOP_TODAY = 0;
	[NonSerialized]
	public static int RANK_TOP_LAST = 1;
	[NonSerialized]
	public static int RANK_MY_TODAY = 2;
	[NonSerialized]
	public static int RANK_MY_LAST = 3;

	[NonSerialized]
	private static WorldBossGeneralLogic _instance;

	[NonSerialized]
	private static BossItem _bossItem;
	[NonSerialized]
	private static BossItem _lastBossItem;
	[NonSerialized]
	private static int[] _bossInfo;
	[NonSerialized]
	private static int _coin;
	[NonSerialized]
	private static int _lastBossForm;
	[NonSerialized]
	private static List<RankPlayerItem>[] _rankLists;
	[NonSerialized]
	private static int[] _myRanks;

	public static void Init()
	{
		WorldBossGeneralLogicData.LoadData();
		_instance = new WorldBossGeneralLogic();
		_bossItem = null;
		_lastBossItem = null;
		_bossInfo = new int[6];
		_coin = 0;
		_lastBossForm = 0;
		_rankLists = new List<RankPlayerItem>[4];
		_myRanks = new int[4];
	}

	public static WorldBossGeneralLogic GetInstance() => _instance;

	/// <summary>Id, health, full health, start and end time, coins and the player's fights; a new id keeps the old boss as the last one.</summary>
	public static void SetBossInfo(int[] info)
	{
		if (_bossItem != null && _bossInfo[0] != info[0])
		{
			_lastBossItem = _bossItem;
		}
		_bossInfo = info;
		_coin = info[5];
		_bossItem = new BossItem(info[0], info[1], info[2], info[3], info[4], info[6]);
		// A boss sent opens the boss mode of the world boss level.
		MapGeneralLogicV2.FindLevelById((short)MapGeneralLogicDataV2.WORLD_BOSS_LEVEL_ID).SetModeOpen(MapGeneralLogicDataV2.SpecialLevelMode, true);
	}

	public static BossItem GetBossItem() => _bossItem;
	public static BossItem GetMyBossItemForFight() => _bossItem;
	public static BossItem GetLastBossItem() => _lastBossItem;

	/// <summary>The boss's number in the series, which sets how hard its level is.</summary>
	public virtual int GetCurrentBossNumericTotal() => _bossInfo[0];

	public static void SetCoin(int coin) => _coin = coin;
	public static int GetCoin() => _coin;

	public static void SetLastWorldBossForm(int form) => _lastBossForm = form;

	public static void SetRankPlayers(int rankType, int selfRank, List<RankPlayerItem> players)
	{
		_rankLists[rankType] = players;
		_myRanks[rankType] = selfRank;
	}

	/// <summary>The stored ranking, or null when it must be asked for.</summary>
	public static List<RankPlayerItem> GetRankData(int rankType) => _rankLists[rankType];
	public static int GetMyRank(int rankType) => _myRanks[rankType];

	public static void ClearRankBackup()
	{
		_rankLists[RANK_TOP_LAST] = null;
		_rankLists[RANK_MY_LAST] = null;
	}

	public static void ClearTodayMemory()
	{
		_rankLists[RANK_TOP_TODAY] = null;
		_rankLists[RANK_MY_TODAY] = null;
	}
}
