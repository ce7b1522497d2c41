using System;
using UnityEngine;

/// <summary>
/// The player's VIP state as the server last sent it (SyncVIPReadPacket): the level, the hard
/// coins still needed for the next level, stamina saving, free lives and the gifts taken; the
/// bonuses of each level come from VIPGeneralLogicData.
/// </summary>
[Serializable]
public class VIPGeneralLogic
{
	/// <summary>Draws of one chain pull at the egg machines.</summary>
	[NonSerialized]
	public static int ChainPullCount = 10;

	[NonSerialized]
	private static bool _ready;
	[NonSerialized]
	private static int _vipLevel;
	[NonSerialized]
	private static int _staminaStatus;
	[NonSerialized]
	private static int _hcoinNeed;
	[NonSerialized]
	private static int _freeLife;
	[NonSerialized]
	private static int _staminaRetrievePoint;
	[NonSerialized]
	private static int _giftStatus;
	[NonSerialized]
	private static int _customEggMachine;

	/// <summary>Reads the VIP tables; the state waits for the server's first sync.</summary>
	public static void Init()
	{
		VIPGeneralLogicData.LoadData();
		_vipLevel = 0;
		_staminaStatus = SyncVIPReadPacket.STAMINA_RETRIVE_CLOSED;
		_hcoinNeed = VIPGeneralLogicData.LevelExpCost[0];
		_freeLife = 0;
		_staminaRetrievePoint = 0;
		_giftStatus = 0;
		_customEggMachine = 0;
		_ready = true;
	}

	public static bool IsReady() => _ready;

	/// <summary>The VIP pages are shown when the tables hold at least one level above 0.</summary>
	public static bool isVIPSystemOn() => VIPGeneralLogicData.LevelCount > 0;

	public static void SetVipLevel(int level) => _vipLevel = level;
	public static int GetVipLevel() => _vipLevel;
	public static int GetVIPLevel() => _vipLevel;
	public static int GetVIP() => _vipLevel;
	public static int GetCurrentVIPLevel() => _vipLevel;
	public static int GetPlayerVipLevel() => _vipLevel;

	/// <summary>The level as shown, never above the top level of the table.</summary>
	public static int GetCurrentDisplayLevel() => Mathf.Min(_vipLevel, VIPGeneralLogicData.LevelCount);

	public static bool IsVip() => _vipLevel > 0;
	public static bool IsVIPUser() => IsVip();
	public static bool IsVIPUser(int bonusType) => IsVip() && HasBonus(bonusType);

	/// <summary>Whether the current level grants the given bonus type.</summary>
	public static bool HasBonus(int bonusType) => HasBonus(bonusType, GetCurrentDisplayLevel());

	/// <summary>Whether the given VIP level grants the given bonus type.</summary>
	public static bool HasBonus(int bonusType, int vipLevel) => VIPGeneralLogicData.BonusAvailability[bonusType][vipLevel];

	public static void SetHcoinNeed(int need) => _hcoinNeed = need;

	/// <summary>Hard coins still to charge for the next level.</summary>
	public static int GetHcoinNeed() => _hcoinNeed;

	/// <summary>Share of the current level's cost already charged, 0 to 1.</summary>
	public static float GetVIPLVProgress()
	{
		int cost = VIPGeneralLogicData.LevelExpCost[GetCurrentDisplayLevel()];
		return cost > 0 ? Mathf.Clamp01(1f - (float)_hcoinNeed / cost) : 1f;
	}

	public static void SetStaminaStatus(int status) => _staminaStatus = status;
	public static int GetStaminaStatus() => _staminaStatus;
	public static int GetStaminaRetriveStatus() => _staminaStatus;
	public static int GetSaveState() => _staminaStatus;
	public static int kwo() => _staminaStatus;

	public static void SetStaminaRetrievePoint(int point) => _staminaRetrievePoint = point;
	public static int GetSavedStamina() => _staminaRetrievePoint;
	public static int kwr() => _staminaRetrievePoint;

	public static void SetFreeLife(int lives) => _freeLife = lives;

	/// <summary>Free lives a level starts with.</summary>
	public static int GetSupportingItems() => _freeLife;

	/// <summary>
	/// Stores the gift bits (bit n set: the gift of level n was taken) and returns the lowest level
	/// whose bit is new, or 0 when none is.
	/// </summary>
	public static int UpdateGiftStatus(int status)
	{
		int added = status & ~_giftStatus;
		_giftStatus = status;
		for (int level = 1; level < 32; level++)
		{
			if ((added & (1 << level)) != 0) return level;
		}
		return 0;
	}

	public static void SetCustomEggMachine(int machineId) => _customEggMachine = machineId;

	/// <summary>The VIP egg machine opens once the server names the player's machine.</summary>
	public static bool IsVipMachineUnlocked() => _customEggMachine > 0;

	/// <summary>The chain pull button is a VIP bonus, on every machine.</summary>
	public static bool IsChainEnabled(int machineKind) => IsVip() && HasBonus(VIPGeneralLogicData.BonusTypeEight);
}
