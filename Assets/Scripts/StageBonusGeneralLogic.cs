/*
 * Static queries over the stage bonus tables in StageBonusGeneralLogicData, which are parallel
 * arrays indexed from 1 to LastStageIndex. Every query scans that range, compares BonusIds against
 * the stage ID, and reads the matching slot of another array. Per-stage state lives in
 * stageStates, which uses the same indices. Initialize must run before any state call, because it
 * loads the tables and allocates stageStates.
 */
using System;

[System.Serializable]
public class StageBonusGeneralLogic
{
	/// <summary>
	/// One slot per table index. Slot 0 is allocated but never read, because every scan starts at
	/// 1.
	/// </summary>
	[NonSerialized]
	private static int[] stageStates;

	/// <summary>
	/// Left at the default 0, so every slot of a freshly allocated stageStates reads as locked.
	/// </summary>
	[NonSerialized]
	public static int StateLocked;

	[NonSerialized]
	public static int StateOpen = 1;

	[NonSerialized]
	public static int StateCleared = 2;

	public static void Initialize()
	{
		StageBonusGeneralLogicData.LoadStageBonus();
		// The size is LastStageIndex + 1 so that index LastStageIndex is valid. For example, a
		// LastStageIndex of 10 gives 11 slots, numbered 0 to 10.
		stageStates = new int[StageBonusGeneralLogicData.LastStageIndex + 1];
	}

	/// <summary>
	/// The scan does not stop at the first match. If a stage ID appears at several indices, all of
	/// them receive the state. An unknown ID changes nothing.
	/// </summary>
	public static void SetStageState(int stageId, int state)
	{
		int num = 1;
		while (true)
		{
			if (num <= StageBonusGeneralLogicData.LastStageIndex)
			{
				if (StageBonusGeneralLogicData.BonusIds[num] == stageId)
				{
					stageStates[num] = state;
				}
				num++;
				continue;
			}
			break;
		}
	}

	/// <summary>
	/// Returns true only when a matching entry has both a positive BonusAmounts value and a
	/// positive BonusTypes value. The first matching entry that meets both conditions ends the
	/// scan.
	/// </summary>
	public static bool HasAvailableStage(int stageId)
	{
		int num = 1;
		while (true)
		{
			if (num <= StageBonusGeneralLogicData.LastStageIndex)
			{
				if (StageBonusGeneralLogicData.BonusIds[num] == stageId && StageBonusGeneralLogicData.BonusAmounts[num] > 0 && StageBonusGeneralLogicData.BonusTypes[num] > 0)
				{
					return true;
				}
				num++;
				continue;
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// An unknown stage gets -1 from GetStageState, so IsLocked, IsOpen and IsCleared all return
	/// false for it.
	/// </summary>
	public static bool IsLocked(int stageId)
	{
		return GetStageState(stageId) == StateLocked;
	}

	public static bool IsOpen(int stageId)
	{
		return GetStageState(stageId) == StateOpen;
	}

	public static bool IsCleared(int stageId)
	{
		return GetStageState(stageId) == StateCleared;
	}

	/// <summary>
	/// Reads the first matching index only and returns -1 when no entry matches. The value -1
	/// differs from all three state constants.
	/// </summary>
	public static int GetStageState(int stageId)
	{
		int num = 1;
		while (true)
		{
			if (num <= StageBonusGeneralLogicData.LastStageIndex)
			{
				if (StageBonusGeneralLogicData.BonusIds[num] == stageId)
				{
					return stageStates[num];
				}
				num++;
				continue;
			}
			break;
		}
		return -1;
	}

	/// <summary>
	/// Returns the BonusAmounts entry of the first match, or 0 when no entry matches.
	/// </summary>
	public static int GetStageEnergyCost(int stageId)
	{
		int num = 1;
		while (true)
		{
			if (num <= StageBonusGeneralLogicData.LastStageIndex)
			{
				if (StageBonusGeneralLogicData.BonusIds[num] == stageId)
				{
					return StageBonusGeneralLogicData.BonusAmounts[num];
				}
				num++;
				continue;
			}
			break;
		}
		return 0;
	}

	/// <summary>
	/// Returns the BonusTypes entry of the first match, or 0 when no entry matches.
	/// </summary>
	public static int GetStageTimeLimit(int stageId)
	{
		int num = 1;
		while (true)
		{
			if (num <= StageBonusGeneralLogicData.LastStageIndex)
			{
				if (StageBonusGeneralLogicData.BonusIds[num] == stageId)
				{
					return StageBonusGeneralLogicData.BonusTypes[num];
				}
				num++;
				continue;
			}
			break;
		}
		return 0;
	}

	/// <summary>
	/// Returns the BonusGroups entry of the first match, or 0 when no entry matches.
	/// </summary>
	public static int GetStageLevelId(int stageId)
	{
		int num = 1;
		while (true)
		{
			if (num <= StageBonusGeneralLogicData.LastStageIndex)
			{
				if (StageBonusGeneralLogicData.BonusIds[num] == stageId)
				{
					return StageBonusGeneralLogicData.BonusGroups[num];
				}
				num++;
				continue;
			}
			break;
		}
		return 0;
	}

	/// <summary>
	/// Returns the BonusWeights entry of the first match, or 0 when no entry matches.
	/// </summary>
	public static int GetStageRewardId(int stageId)
	{
		int num = 1;
		while (true)
		{
			if (num <= StageBonusGeneralLogicData.LastStageIndex)
			{
				if (StageBonusGeneralLogicData.BonusIds[num] == stageId)
				{
					return StageBonusGeneralLogicData.BonusWeights[num];
				}
				num++;
				continue;
			}
			break;
		}
		return 0;
	}
}
