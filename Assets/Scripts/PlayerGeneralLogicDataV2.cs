using System;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// The player's starting values and the per-level table (row N is level N, row 0 unused): the
/// experience a level needs, HP, stamina cap, weight, friend slots and team power.
/// </summary>
[Serializable]
public class PlayerGeneralLogicDataV2
{
	[NonSerialized]
	public static string LevelDataPath = "Data/PlayerLevelData";

	[NonSerialized]
	public static int MaxLevel = 50;

	[NonSerialized]
	public static int HARD_LEVEL_MAX = 10;

	/// <summary>Slots of a suit: costume, three weapons, three passives and the role.</summary>
	[NonSerialized]
	public static int EquipmentNum = 8;

	[NonSerialized]
	public static int InitialUserID = 0;

	[NonSerialized]
	public static int InitialLevel = 1;

	[NonSerialized]
	public static int InitialExpForNextLevel = 0;

	[NonSerialized]
	public static int InitialHardCoinNum = 50;

	[NonSerialized]
	public static int InitialSoftCoinNum = 3000;

	[NonSerialized]
	public static int InitialFriendPoint = 100;

	[NonSerialized]
	public static string InitialNickName = "Player";

	/// <summary>Seconds for one stamina point to come back.</summary>
	[NonSerialized]
	public static int StaminaRecoverSeconds = 360;

	/// <summary>A lost level still pays this share of the experience or coins won.</summary>
	[NonSerialized]
	public static float jeq = 0.3f;

	[NonSerialized]
	public static SafeList<int> LevelExpTable, LevelTotalExpTable, LevelExpCapTable, InitialStaminaNum, jeo, jep, LevelTeamPowerTable;

	/// <summary>Reads the level table unless it is already read.</summary>
	public static void InitializeDataIFCantFind()
	{
		if (LevelExpTable != null)
		{
			return;
		}
		TextAsset data = AssetBundleData.LoadAsset(LevelDataPath) as TextAsset;
		string[] lines = data.text.Split(new char[] { GlobalVars.NewlineToken[0] });
		int count = 0;
		while (count + 1 < lines.Length && lines[count + 1].Trim(GlobalVars.CarriageReturnToken[0]).Length > 0) count++;
		LevelExpTable = new SafeList<int>(count);
		LevelExpCapTable = new SafeList<int>(count);
		InitialStaminaNum = new SafeList<int>(count);
		jeo = new SafeList<int>(count);
		jep = new SafeList<int>(count);
		LevelTeamPowerTable = new SafeList<int>(count);
		LevelTotalExpTable = new SafeList<int>(count);
		for (int i = 0; i < count; i++)
		{
			string[] row = lines[i + 1].Trim(GlobalVars.CarriageReturnToken[0]).Split(new char[] { GlobalVars.TabToken[0] });
			int level = UnityBuiltins.parseInt(row[0]);
			LevelExpTable[level] = UnityBuiltins.parseInt(row[1]);
			LevelExpCapTable[level] = UnityBuiltins.parseInt(row[2]);
			InitialStaminaNum[level] = UnityBuiltins.parseInt(row[3]);
			jeo[level] = UnityBuiltins.parseInt(row[4]);
			jep[level] = UnityBuiltins.parseInt(row[5]);
			LevelTeamPowerTable[level] = UnityBuiltins.parseInt(row[6]);
		}
		// Entry N is the experience of levels 1 to N together, so entry 0 is 0.
		for (int i = 1; i < count; i++)
		{
			LevelTotalExpTable[i] = LevelTotalExpTable[i - 1] + LevelExpTable[i];
		}
	}
}
