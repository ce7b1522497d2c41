/*
 * Keeps one status code and one integer value for each kind of server request in two static arrays
 * indexed by the request kind id. Each Send method builds a packet for its kind, passes it to
 * MonoNetworkManagerV2.SendPack, and marks that kind pending only when SendPack returns true. The
 * public Is and Set methods let other code read a kind's state and move it to done, refused or
 * back to idle, while SetValue and GetValue store an extra integer per kind. InitializeStatuses
 * has to run first, and ClearStatuses returns every kind to idle with value 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static per-kind tracker of server requests; request kinds run 1 to RequestTypeCount and index 0
/// is never used.
/// </summary>
[Serializable]
public class RequestStatusManager
{
	/// <summary>
	/// Has no initializer, so it takes the int default of 0, the same value that fills a freshly
	/// created int array.
	/// </summary>
	[NonSerialized]
	private static int StatusIdle;

	[NonSerialized]
	private static int StatusPending = 1;

	[NonSerialized]
	private static int StatusDone = 2;

	[NonSerialized]
	private static int StatusRefused = 3;

	/// <summary>
	/// Must equal the highest request kind id, since the arrays have RequestTypeCount + 1 entries.
	/// </summary>
	[NonSerialized]
	private static int RequestTypeCount = 21;

	/// <summary>
	/// Request kind ids 1 to 21, each used directly as an index into _statuses and _values; a new
	/// kind needs the next id and a matching increase of RequestTypeCount.
	/// </summary>
	[NonSerialized]
	public static int AwardRequest = 1;

	[NonSerialized]
	public static int SellItemRequest = 2;

	[NonSerialized]
	public static int DailyBonusRequest = 3;

	[NonSerialized]
	public static int ReliveRequest = 4;

	[NonSerialized]
	public static int LevelBeginRequest = 5;

	[NonSerialized]
	public static int LevelFinishRequest = 6;

	[NonSerialized]
	public static int AddFriendRequest = 7;

	[NonSerialized]
	public static int RechargeStaminaRequest = 8;

	[NonSerialized]
	public static int InviteRequest = 9;

	[NonSerialized]
	public static int RegisterRequest = 10;

	[NonSerialized]
	public static int JoinChatRoomRequest = 11;

	[NonSerialized]
	public static int ExchangeAdPointsRequest = 12;

	[NonSerialized]
	public static int SyncStageBonusRequest = 13;

	[NonSerialized]
	public static int SyncPhoneNumRequest = 14;

	[NonSerialized]
	public static int JoinCommunityChatRoomRequest = 15;

	[NonSerialized]
	public static int UpgradeBadgeRequest = 16;

	[NonSerialized]
	public static int SyncWorldBossRankRequest = 17;

	[NonSerialized]
	public static int SyncWorldBossExchangeRequest = 18;

	[NonSerialized]
	public static int InsideWorldChangeLineRequest = 19;

	[NonSerialized]
	public static int SyncInsideWorldExchangeRequest = 20;

	[NonSerialized]
	public static int SyncInsideWorldRankRequest = 21;

	/// <summary>
	/// One status code per request kind; slot 0 is never written by ClearStatuses.
	/// </summary>
	[NonSerialized]
	private static int[] _statuses;

	/// <summary>
	/// One integer per request kind, written only by SetValue and reset to 0 by ClearStatuses.
	/// </summary>
	[NonSerialized]
	private static int[] _values;

	/// <summary>
	/// Must run before any other member is used; the arrays are null until it does.
	/// </summary>
	public static void InitializeStatuses()
	{
		// With RequestTypeCount at 21 the arrays have 22 slots, so kind 21 is the last valid index
		// and kind 22 is the first that the range checks reject.
		_statuses = new int[RequestTypeCount + 1];
		_values = new int[RequestTypeCount + 1];
		// The new arrays already hold 0 in every slot, so this call gives the same idle state that
		// a later ClearStatuses produces.
		ClearStatuses();
	}

	/// <summary>
	/// Indexes both arrays directly, so calling it before InitializeStatuses throws a
	/// NullReferenceException.
	/// </summary>
	public static void ClearStatuses()
	{
		// Starts at 1 because request kinds are numbered from 1.
		for (int i = 1; i <= RequestTypeCount; i++)
		{
			_statuses[i] = StatusIdle;
			_values[i] = 0;
		}
	}

	public static bool IsIdle(int requestType)
	{
		// Kinds at or above the array length count as idle; every other query reports false for
		// them and setters ignore them. Negative kinds are not checked.
		return (requestType < _statuses.Length) ? (_statuses[requestType] == StatusIdle) : true;
	}

	public static bool IsPending(int requestType)
	{
		// Example: with 22 slots, IsPending(22) returns false without reading the array, while
		// IsIdle(22) returns true.
		return (requestType < _statuses.Length) ? (_statuses[requestType] == StatusPending) : false;
	}

	public static bool IsDone(int requestType)
	{
		return (requestType < _statuses.Length) ? (_statuses[requestType] == StatusDone) : false;
	}

	public static bool IsRefused(int requestType)
	{
		return (requestType < _statuses.Length) ? (_statuses[requestType] == StatusRefused) : false;
	}

	public static void SetIdle(int requestType)
	{
		// An out-of-range kind is silently ignored here and in the other setters, so the call has
		// no effect and raises no error.
		if (requestType < _statuses.Length)
		{
			_statuses[requestType] = StatusIdle;
		}
	}

	public static void SetPending(int requestType)
	{
		if (requestType < _statuses.Length)
		{
			_statuses[requestType] = StatusPending;
		}
	}

	public static void SetDone(int requestType)
	{
		if (requestType < _statuses.Length)
		{
			_statuses[requestType] = StatusDone;
		}
	}

	public static void SetRefused(int requestType)
	{
		if (requestType < _statuses.Length)
		{
			_statuses[requestType] = StatusRefused;
		}
	}

	/// <summary>
	/// Looks the tagged object up by calling FindWithTag each time, and never calls GetInstance
	/// when that object is absent.
	/// </summary>
	public static bool IsNetworkBusy()
	{
		// Returns true only when the tagged network manager exists and reports IsSending.
		bool flag = GameObject.FindWithTag("NetworkManagerV2") != null;
		if (flag)
		{
			flag = MonoNetworkManagerV2.GetInstance().IsSending();
		}
		return flag;
	}

	/// <summary>
	/// Unlike the status methods, value access has no range check, so an out-of-range kind throws.
	/// </summary>
	public static void SetValue(int requestType, int subType)
	{
		_values[requestType] = subType;
	}

	/// <summary>
	/// Returns 0 for a kind after InitializeStatuses or ClearStatuses until SetValue writes it.
	/// </summary>
	public static int GetValue(int requestType)
	{
		return _values[requestType];
	}

	public static void SendAchievementAward(int achievementUid)
	{
		// The uid is cast to short, so a uid above 32767 wraps to a negative value in the packet.
		GetAchievementAwardPacket getAchievementAwardPacket = new GetAchievementAwardPacket((short)achievementUid);
		// Status becomes pending as soon as the packet is handed off; when SendPack returns
		// false the status stays as it was.
		if (MonoNetworkManagerV2.GetInstance().SendPack(getAchievementAwardPacket))
		{
			SetPending(AwardRequest);
		}
	}

	public static void SendTaskAward(int taskUid)
	{
		// Task awards share AwardRequest with achievement awards, so a pending status cannot tell
		// which of the two was sent.
		GetTaskAwardPacket getTaskAwardPacket = new GetTaskAwardPacket((short)taskUid);
		if (MonoNetworkManagerV2.GetInstance().SendPack(getTaskAwardPacket))
		{
			SetPending(AwardRequest);
		}
	}

	public static void SendSellItems(List<int> itemList)
	{
		SellPackItemPacket sellPackItemPacket = new SellPackItemPacket();
		// Item ids are added in list order; an empty list still sends a packet with no items and
		// still marks the kind pending when SendPack returns true.
		for (int i = 0; i < itemList.Count; i++)
		{
			sellPackItemPacket.AddItem(itemList[i]);
		}
		if (MonoNetworkManagerV2.GetInstance().SendPack(sellPackItemPacket))
		{
			SetPending(SellItemRequest);
		}
	}

	public static void SendDailyBonus()
	{
		GetDailyBonusPacket getDailyBonusPacket = new GetDailyBonusPacket();
		if (MonoNetworkManagerV2.GetInstance().SendPack(getDailyBonusPacket))
		{
			SetPending(DailyBonusRequest);
		}
	}

	/// <summary>
	/// Each send overwrites the status to pending even if the kind was already pending, done or
	/// refused; only SendLevelFinish checks first.
	/// </summary>
	public static void SendRelive()
	{
		// Sends 1 when the player has any VIP level above 0, otherwise 0.
		byte relive = (byte)((VIPGeneralLogic.GetVipLevel() <= 0) ? ((sbyte)0) : ((sbyte)1));
		VerifyPlayerRelivePacket verifyPlayerRelivePacket = new VerifyPlayerRelivePacket(relive);
		if (MonoNetworkManagerV2.GetInstance().SendPack(verifyPlayerRelivePacket))
		{
			SetPending(ReliveRequest);
		}
	}

	public static void SendLevelBegin(int levelId, int toughness, bool isStoryMode)
	{
		// The flag is sent as a byte: 1 for story mode, 0 otherwise.
		byte isStoryMode2 = (byte)(isStoryMode ? 1 : 0);
		// The suit uids are read at send time, so the packet carries the outfit the player has
		// equipped when the level starts.
		int[] currentItem = PlayerGeneralLogicV2.GetCurrentSuitUids();
		LevelBeginPacket levelBeginPacket = new LevelBeginPacket((short)levelId, (short)toughness, isStoryMode2, currentItem);
		if (MonoNetworkManagerV2.GetInstance().SendPack(levelBeginPacket))
		{
			SetPending(LevelBeginRequest);
		}
	}

	public static void SendLevelFinish(LevelFinishPacket packet)
	{
		// Marks it pending only when the kind was still idle, so a repeat send does not overwrite a
		// status already set.
		if (MonoNetworkManagerV2.GetInstance().SendPack(packet) && IsIdle(LevelFinishRequest))
		{
			SetPending(LevelFinishRequest);
		}
	}

	public static void SendAddFriend(int friendUid)
	{
		AddFriendWritePacket addFriendWritePacket = new AddFriendWritePacket(friendUid);
		if (MonoNetworkManagerV2.GetInstance().SendPack(addFriendWritePacket))
		{
			SetPending(AddFriendRequest);
		}
	}

	public static void SendRechargeStamina()
	{
		RechargeStaminaPacket rechargeStaminaPacket = new RechargeStaminaPacket();
		if (MonoNetworkManagerV2.GetInstance().SendPack(rechargeStaminaPacket))
		{
			SetPending(RechargeStaminaRequest);
		}
	}

	public static void SendInvite(string invitePlayerName)
	{
		InviteWritePacket inviteWritePacket = new InviteWritePacket(invitePlayerName);
		if (MonoNetworkManagerV2.GetInstance().SendPack(inviteWritePacket))
		{
			SetPending(InviteRequest);
		}
	}

	public static void SendRegister(int subType, string userName, string passwordHash)
	{
		// subType is cast to byte, so only its low eight bits reach the packet.
		RegisterWritePacket registerWritePacket = new RegisterWritePacket((byte)subType, userName, passwordHash);
		if (MonoNetworkManagerV2.GetInstance().SendPack(registerWritePacket))
		{
			SetPending(RegisterRequest);
		}
	}

	public static void SendJoinChatRoom(int chatRoomId)
	{
		JoinChatRoomWritePacket joinChatRoomWritePacket = new JoinChatRoomWritePacket(chatRoomId);
		if (MonoNetworkManagerV2.GetInstance().SendPack(joinChatRoomWritePacket))
		{
			SetPending(JoinChatRoomRequest);
		}
	}

	public static void SendExchangeAdPoints()
	{
		ExchangeAdPointsWritePacket exchangeAdPointsWritePacket = new ExchangeAdPointsWritePacket();
		if (MonoNetworkManagerV2.GetInstance().SendPack(exchangeAdPointsWritePacket))
		{
			SetPending(ExchangeAdPointsRequest);
		}
	}

	public static void SendStageBonusSync(int levelId)
	{
		// The server stage id is the level id shifted by the packet's fixed offset.
		SyncStageBonusWritePacket syncStageBonusWritePacket = new SyncStageBonusWritePacket(levelId + SyncStageBonusWritePacket.StageIdOffset);
		if (MonoNetworkManagerV2.GetInstance().SendPack(syncStageBonusWritePacket))
		{
			SetPending(SyncStageBonusRequest);
		}
	}

	public static void SendPhoneNumSync(long phoneNum)
	{
		SyncPhoneNumWritePacket syncPhoneNumWritePacket = new SyncPhoneNumWritePacket(phoneNum);
		if (MonoNetworkManagerV2.GetInstance().SendPack(syncPhoneNumWritePacket))
		{
			SetPending(SyncPhoneNumRequest);
		}
	}

	public static void SendJoinCommunityChatRoom()
	{
		JoinCommunityChatRoomWritePacket joinCommunityChatRoomWritePacket = new JoinCommunityChatRoomWritePacket();
		if (MonoNetworkManagerV2.GetInstance().SendPack(joinCommunityChatRoomWritePacket))
		{
			SetPending(JoinCommunityChatRoomRequest);
		}
	}

	public static void SendUpgradeBadge(int badgeUid)
	{
		UpgradeBadgeWritePacket upgradeBadgeWritePacket = new UpgradeBadgeWritePacket(badgeUid);
		if (MonoNetworkManagerV2.GetInstance().SendPack(upgradeBadgeWritePacket))
		{
			SetPending(UpgradeBadgeRequest);
		}
	}

	public static void SendWorldBossRankSync(int rank)
	{
		SyncWorldBossRankWritePacket syncWorldBossRankWritePacket = new SyncWorldBossRankWritePacket(rank);
		if (MonoNetworkManagerV2.GetInstance().SendPack(syncWorldBossRankWritePacket))
		{
			SetPending(SyncWorldBossRankRequest);
		}
	}

	public static void SendWorldBossExchangeSync(int exchangeId)
	{
		SyncWorldBossExchangePacket syncWorldBossExchangePacket = new SyncWorldBossExchangePacket(exchangeId);
		if (MonoNetworkManagerV2.GetInstance().SendPack(syncWorldBossExchangePacket))
		{
			SetPending(SyncWorldBossExchangeRequest);
		}
	}

	public static void SendInsideWorldExchangeSync(int exchangeId)
	{
		SyncInsideWorldExchangePacket syncInsideWorldExchangePacket = new SyncInsideWorldExchangePacket(exchangeId);
		if (MonoNetworkManagerV2.GetInstance().SendPack(syncInsideWorldExchangePacket))
		{
			SetPending(SyncInsideWorldExchangeRequest);
		}
	}

	public static void SendInsideWorldChangeLine(int lineId)
	{
		// Kind 19 is sent here, though this method comes after the sender for kind 20.
		InsideWorldChangeLineWritePacket insideWorldChangeLineWritePacket = new InsideWorldChangeLineWritePacket(lineId);
		if (MonoNetworkManagerV2.GetInstance().SendPack(insideWorldChangeLineWritePacket))
		{
			SetPending(InsideWorldChangeLineRequest);
		}
	}

	public static void SendInsideWorldRankSync(int bossId, int loopTimes, int rank)
	{
		// Casts truncate: values outside the short or byte range wrap before sending.
		SyncInsideWorldRankWritePacket syncInsideWorldRankWritePacket = new SyncInsideWorldRankWritePacket((short)bossId, (short)loopTimes, (byte)rank);
		if (MonoNetworkManagerV2.GetInstance().SendPack(syncInsideWorldRankWritePacket))
		{
			// After this call the kind stays pending until other code calls SetDone, SetRefused,
			// SetIdle or ClearStatuses.
			SetPending(SyncInsideWorldRankRequest);
		}
	}
}
