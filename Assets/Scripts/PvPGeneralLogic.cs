using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// PvP rules (the caps on proc chances and lock effects in PvP levels, the opponent limits) and
/// the PvP record the server sent.
/// </summary>
[Serializable]
public class PvPGeneralLogic
{
	/// <summary>Highest chance of a lock effect on the opponent player.</summary>
	[NonSerialized]
	public static float HARDEST_IMMOB_LOCK_RATIO = 0.35f;

	/// <summary>Highest chance of a shield or flinch proc.</summary>
	[NonSerialized]
	public static float MaxProcChance = 0.3f;

	/// <summary>Highest chance of a bomb hit stopping a boss.</summary>
	[NonSerialized]
	public static float PER_BOMB_HIT_FORCE_BOSS = 0.2f;

	/// <summary>Highest chance of a thrown or exploding weapon's lock effect.</summary>
	[NonSerialized]
	public static float kre = 0.25f;

	/// <summary>Highest share of a state effect a lightning shield blocks.</summary>
	[NonSerialized]
	public static float pvpMaxStateBlockRatio = 0.5f;

	/// <summary>Opponents more levels apart than this cannot be challenged.</summary>
	[NonSerialized]
	public static int PVP_DIFF_LEVEL_LIMIT = 10;

	/// <summary>Friends below this team power are not listed as opponents.</summary>
	[NonSerialized]
	public static int _LISTEN_POWER_LIMIT = 1000;

	[NonSerialized]
	private static int _count;
	[NonSerialized]
	private static int _winCount;
	[NonSerialized]
	private static int _loseCount;
	[NonSerialized]
	private static int _rank;
	[NonSerialized]
	private static List<PvPLogItem> _logList;

	public static void Init()
	{
		_count = 0;
		_winCount = 0;
		_loseCount = 0;
		_rank = 0;
		_logList = new List<PvPLogItem>();
	}

	public static void SetPvpLog(int count, int winCount, int loseCount, int rank, PKHistoryEventItem[] logs)
	{
		_count = count;
		_winCount = winCount;
		_loseCount = loseCount;
		_rank = rank;
		_logList = new List<PvPLogItem>();
		for (int i = 0; i < logs.Length; i++)
		{
			_logList.Add(new PvPLogItem(logs[i]));
		}
	}

	public static List<PvPLogItem> GetLogList() => _logList;
}
