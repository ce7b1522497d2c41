/*
 * Queues packets that other code hands in and later runs each one through a static handler chosen
 * by its command code. InitializeHandlers fills a map from code to a small wrapper around each
 * handler. EnqueuePacket adds packets under the write lock. ProcessPacketQueue takes the read
 * lock, removes at most one packet per call, finds its wrapper and calls it. The handlers update
 * the shared game-logic classes, move request statuses between pending, idle, done and refused,
 * send follow-up requests, and open or refresh dialogs and pages found by tag or by name. The
 * text-id fields feed those dialogs, and the callbacks at the end of the class run only when the
 * player confirms one.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CompilerGenerated;

[Serializable]
public partial class PacketCallbackManager
{	
	/// <summary>
	/// Shared instance that GetInstance creates on first use. It is a public field, so any code can
	/// replace or clear it. After it is cleared, the next GetInstance call builds a fresh manager
	/// whose map is empty until InitializeHandlers runs again on it.
	/// </summary>
	public static PacketCallbackManager Instance;
	
	//	hint texts:	
	public static int FriendSearchTextId = 10097;
	/// <summary>
	/// These ids are handed to the single-button dialogs or to the localisation lookup. They are
	/// static fields rather than constants, so each read sees whatever value the field holds at
	/// that moment. The handlers pair them freely: for example, HandleAddFriend uses
	/// FriendSearchTextId as the second dialog text for its sent result, and HandleSendMail uses
	/// AddFriendStatusTextId.
	/// </summary>
	public static int AddFriendTitleTextId = 10098;
	public static int AddFriendMessageTextId = 10117;
	public static int AddFriendStatusTextId = 10116;
	public static int FriendRequestSentTextId = 10090;
	public static int FriendRequestFailedTextId = 10105;
	public static int FriendRequestRejectedTextId = 10099;
	public static int FriendRequestAcceptedTextId = 10106;
	public static int SendMailTitleTextId = 10100;
	
	/// <summary>
	/// Second text of nearly every community, exchange and emblem dialog built below.
	/// LoginFailButtonTextId further down holds the same value, so both resolve to the same text
	/// id.
	/// </summary>
	public static int OkButtonTextId = 10006;
	
	//	community hints
	public static int FailTitleTextId = 10529;
	public static int CommunityFailTextId = 10530;
	public static int CommunityCreateFailTextId = 10531;
	public static int CommunityJoinFailTextId = 10532;
	public static int CommunityJoinFullTextId = 10533;
	public static int CommunityLimitTextId = 10534;
	public static int CommunityMiscFailTextId = 10535;
	/// <summary>
	/// Fallback text for the result chains in the community, badge, exchange and emblem handlers.
	/// Both the explicit unknown result and any code that no branch names end on this id, so a new
	/// server result code shows this text until a branch is added for it.
	/// </summary>
	public static int UnknownErrorTextId = 10536;
	public static int NoPermissionTextId = 10537;
	public static int DismissFailTextId = 10538;
	public static int DismissNotAllowedTextId = 10539;
	public static int QuitFailTextId = 10542;
	public static int JoinCommunityClosedTextId = 10545;
	public static int JoinCommunityBannedTextId = 10546;
	public static int JoinCommunityPendingTextId = 10547;
	public static int JoinCommunityLevelTextId = 10548;
	public static int JoinCommunityAgeTextId = 10549;
	public static int JoinCommunityRejectedTextId = 10550;
	public static int SetupCommunityNameTextId = 10492;
	/// <summary>
	/// Holds the same value as NoPermissionTextId, so a rank-list request without permission
	/// resolves to the same text id as the other no-permission results.
	/// </summary>
	public static int CommunityRankFailTextId = 10537;
	public static int CommunityRankUnavailableTextId = 10673;
	public static int SetupCommunityLimitTextId = 10799;
	public static int InsideWorldExchangeFailTextId = 10946;
	public static int SetupCommunityOccupiedTextId = 10572;
	public static int SetupCommunityFailTextId = 10573;
	public static int SetLeaderFailTextId = 10504;
	public static int SetElderSpareTextId = 10505;
	/// <summary>
	/// Used by the fire, set-elder and set-leader handlers for their owner results, so changing
	/// this value changes the text of all three.
	/// </summary>
	public static int FireCommunityFailTextId = 10554;
	public static int SetLeaderHasLeaderTextId = 10583;
	public static int SetLeaderNotMemberTextId = 10553;
	public static int SetElderNotMemberTextId = 10507;
	public static int SetElderFullTextId = 10508;
	public static int SetElderAlreadyTextId = 10556;
	public static int SetElderLimitTextId = 10510;
	public static int FireCommunityNotLeaderTextId = 10557;
	public static int FireCommunityConfirmTextId = 10649;
	public static int GetAwardFailTextId = 10562;
	public static int ReactJoinFailTextId = 10567;
	public static int ReactJoinFullTextId = 10568;
	public static int ReactJoinBannedTextId = 10569;
	public static int ReactJoinClosedTextId = 10570;
	public static int SuccessTitleTextId = 10541;
	public static int DismissSuccessTextId = 10540;
	public static int JoinSuccessSentTextId = 10543;
	public static int JoinSuccessTextId = 10544;
	public static int SetLeaderSuccessTextId = 10555;
	public static int GetAwardSuccessTextId = 10561;
	public static int ReactJoinSuccessTextId = 10566;
	public static int QuitSuccessTextId = 10575;
	
	private static int LoginFailTitleTextId = 10216;
	private static int AlreadyOnlineTextId = 10219;
	/// <summary>
	/// Holds the same value as OkButtonTextId.
	/// </summary>
	private static int LoginFailButtonTextId = 10006;
	
	private static int LevelLowTitleTextId = 10257;
	private static int LevelLowMessageTextId = 10258;
	private static int LevelLowButtonTextId = 10259;
	private static int SetupCommunityNoticeTitleTextId = 10466;
	/// <summary>
	/// Holds the same value as SuccessTitleTextId, so the body of the setup notice and the title of
	/// the success dialogs resolve to the same text id.
	/// </summary>
	private static int SetupCommunityNoticeTextId = 10541;
	/// <summary>
	/// ReLoginTitleTextId and EmblemInfoTitleTextId hold the same value, and the literal title id
	/// used by the egg-machine error dialogs and the VIP level-up dialog is that value too.
	/// </summary>
	private static int ReLoginTitleTextId = 10470;
	private static int ReLoginMessageTextId = 10552;
	
	private static int UpgradeBadgeTooFrequentTextId = 10594;
	private static int UpgradeBadgeSameTextId = 10595;
	public static int ResetBadgeTitleTextId = 10585;
	public static int ResetBadgeMessageTextId = 10597;
	public static int ResetBadgeInfoTextId = 10600;
	/// <summary>
	/// If the text for ResetBadgeRetryTextId contains #1, HandleResetBadge replaces it with the fee
	/// from the packet before the dialog is shown.
	/// </summary>
	public static int ResetBadgeRetryTextId = 10596;
	
	/// <summary>
	/// HandleResetInfiniteLevel shows this text for every failed reset, whatever the reason code.
	/// </summary>
	private static int ResetInfiniteLimitTextId = 10941;
	
	private static int RankAwardTitleTextId = 10734;
	private static int RankAwardChampionTextId = 10731;
	private static int RankAwardKnightTextId = 10732;
	private static int RankAwardArmedKnightTextId = 10733;
	
	/// <summary>
	/// HandleSyncWorldBossExchange and HandleSyncInsideWorldExchange both show this text on
	/// success, while their failure texts differ.
	/// </summary>
	public static int WorldBossCoinTextId = 10839;
	public static int WorldBossExchangeTextId = 10884;
	/// <summary>
	/// EmblemCannotRemoveTextId and EmblemTitleOnlyTextId below are chosen between in
	/// HandleSetEquipedEmblem by comparing the last sent argument with SecondState.
	/// </summary>
	private static int EmblemInfoTitleTextId = 10470;
	private static int EmblemCannotRemoveTextId = 10880;
	
	/// <summary>
	/// Shown after a successful emblem change when the last sent argument differs from SecondState;
	/// an argument equal to SecondState shows EmblemCannotRemoveTextId instead.
	/// </summary>
	private static int EmblemTitleOnlyTextId = 10929;

/// <summary>
/// Lazily creates the shared instance. There is no lock here, so the first call is expected to come
/// from a single thread. Construction alone registers no handlers; InitializeHandlers must be
/// called before packets are processed.
/// </summary>
public static PacketCallbackManager GetInstance(){

	// Only a null field triggers creation. An instance stored into the public field by other code
	// is returned as it is, with whatever handlers it has.
	if((null == Instance))
		Instance = new PacketCallbackManager();
	return Instance;
}

/////////////////////////////////////////////////////////////////////
//	| private field
/////////////////////////////////////////////////////////////////////
	// 	map a short type to a callable
	Dictionary<short, Boo.Lang.ICallable> _typeFuncMap;
	//	message queue
	Queue _messageQueue;
	//	lock for synchronization
	System.Threading.ReaderWriterLockSlim _rw_lock;

	/// <summary>
	/// Adapts a typed Func to the untyped ICallable stored in the map. The "as T" cast yields null
	/// instead of throwing when a packet arrives under a code registered for a different packet
	/// class, so the handler then receives null.
	/// </summary>
	private class PacketHandler<T> : Boo.Lang.ICallable where T : class
	{
		/// <summary>
		/// The typed handler that this wrapper adapts. It is fixed at construction, and each
		/// wrapper in the map holds exactly one.
		/// </summary>
		private readonly Func<T, bool> _handler;
		
		public PacketHandler(Func<T, bool> handler)
		{
			_handler = handler;
		}
		
		public object Call(object[] args)
		{
			// Only the first argument is read. ProcessPacketQueue passes a one-element array
			// holding the packet, so an empty array would throw IndexOutOfRangeException here. The
			// bool result is boxed into the object return value, and the dispatcher does not read
			// it.
			return _handler(args[0] as T);
		}
	}
	
	/// <summary>
	/// Wraps a parameterless bool function so that it can be passed where the dialogs expect an
	/// ICallable. Any call arguments are ignored.
	/// </summary>
	private class BoolCallback : Boo.Lang.ICallable
	{
		private readonly Func<bool> _handler;
		
		public BoolCallback(Func<bool> handler)
		{
			_handler = handler;
		}
		
		public object Call(object[] args)
		{
			// The wrapped function is called with no arguments, and its bool is boxed into the
			// returned object.
			return _handler();
		}
	}

/// <summary>
/// The map, the queue and the lock are created empty. Handlers are added separately in
/// InitializeHandlers.
/// </summary>
public PacketCallbackManager ()
	{
		// Keys are the short command codes, and each value is a PacketHandler wrapper whose type
		// argument is the packet class for that code.
		_typeFuncMap = new Dictionary<short, Boo.Lang.ICallable>();
		// A non-generic Queue stores plain objects, so ProcessPacketQueue has to cast each
		// dequeued item back to BaseNormalPacket.
		_messageQueue = new Queue();
		// The parameterless constructor gives a lock with no recursion support. That is why a
		// second EnterReadLock on a thread that already holds the lock throws the
		// LockRecursionException that ProcessPacketQueue catches.
		_rw_lock = new System.Threading.ReaderWriterLockSlim();
	}

/// <summary>
/// Dictionary.Add throws on a duplicate key, so each command code may be registered once only, and
/// calling this method twice throws on its first line. A code with no entry is never dispatched to
/// any handler. Each packet class is registered under the code its constructor gives it, the code
/// NetworkOperation creates it for.
/// </summary>
public virtual void InitializeHandlers ()
{
	// The type argument of each wrapper has to be the class that the packet for that code arrives
	// as. If the two differ, the handler is still called, but it receives null.
	_typeFuncMap.Add(CommandType.CommandCode5, new PacketHandler<KeepLivePacket>(HandleKeepLive));	
	_typeFuncMap.Add(CommandType.CommandCode40, new PacketHandler<QueryFriendListReadPacket>(HandleQueryFriendList));
	_typeFuncMap.Add(CommandType.CommandCode36, new PacketHandler<QueryNotificationListReadPacket>(HandleQueryNotificationList));
	_typeFuncMap.Add(CommandType.CommandCode34, new PacketHandler<AddFriendReadPacket>(HandleAddFriend));
	_typeFuncMap.Add(CommandType.CommandCode38, new PacketHandler<AnswerNotificationReadPacket>(HandleAnswerNotification));
	_typeFuncMap.Add(CommandType.CommandCode46, new PacketHandler<DeleteFriendReadPacket>(HandleDeleteFriend));
	_typeFuncMap.Add(CommandType.CommandCode44, new PacketHandler<ModifyNicknameReadPacket>(HandleModifyNickname));
	_typeFuncMap.Add(CommandType.CommandCode42, new PacketHandler<GetPlayerMetaReadPacket>(HandleGetPlayerMeta));
	_typeFuncMap.Add(CommandType.CommandCode52, new PacketHandler<InviteReadPacket>(HandleInvite));
	_typeFuncMap.Add(CommandType.CommandCode4, new PacketHandler<RegisterReadPacket>(HandleRegister));
	_typeFuncMap.Add(CommandType.CommandCode17, new PacketHandler<SPReadPacket>(HandleSpUpdate));
	_typeFuncMap.Add(CommandType.CommandCode20, new PacketHandler<GetDailyBonusPacket>(HandleGetDailyBonus));
	_typeFuncMap.Add(CommandType.CommandCode91, new PacketHandler<SyncAchievementPacket>(HandleSyncAchievement));
	_typeFuncMap.Add(CommandType.CommandCode31, new PacketHandler<GetDSvrListReadPacket>(HandleGetDSvrList));
	_typeFuncMap.Add(CommandType.CommandCode26, new PacketHandler<ExchangeKeyReadPacket>(HandleExchangeKey));
	_typeFuncMap.Add(CommandType.CommandCode73, new PacketHandler<IAPReceiptReadPacket>(HandleIapReceipt));
	_typeFuncMap.Add(CommandType.CommandCode1, new PacketHandler<PlayerLoginPacket>(HandlePlayerLogin));
	_typeFuncMap.Add(CommandType.CommandCode57, new PacketHandler<QueryPlayerDataReadPacket>(HandleQueryPlayerData));
	_typeFuncMap.Add(CommandType.CommandCode98, new PacketHandler<RegistryCloseReadPacket>(HandleRegistryClose));
	_typeFuncMap.Add(CommandType.CommandCode6, new PacketHandler<GetConnSvrInfoReadPacket>(HandleGetConnSvrInfo));
	_typeFuncMap.Add(CommandType.CommandCode95, new PacketHandler<AppCheckSumErrorPacket>(HandleAppCheckSumError));
	_typeFuncMap.Add(CommandType.CommandCode58, new PacketHandler<GMTalkPacket>(HandleGmTalk));
	_typeFuncMap.Add(CommandType.CommandCode59, new PacketHandler<SyncPackDataPacket>(HandleSyncPackData));
	_typeFuncMap.Add(CommandType.CommandCode61, new PacketHandler<EquipmentPowerUpPacket>(HandleEquipmentPowerUp));
	_typeFuncMap.Add(CommandType.CommandCode62, new PacketHandler<EquipmentEvoUpPacket>(HandleEquipmentEvoUp));
	_typeFuncMap.Add(CommandType.CommandCode28, new PacketHandler<BlackListReadPacket>(HandleBlackList));
	_typeFuncMap.Add(CommandType.CommandCode63, new PacketHandler<UseEggMachinePacket>(HandleUseEggMachine));
	_typeFuncMap.Add(CommandType.CommandCode160, new PacketHandler<UseEggMachineChainPacket>(HandleUseEggMachineChain));
	_typeFuncMap.Add(CommandType.CommandCode68, new PacketHandler<SendMailReadPacket>(HandleSendMail));
	_typeFuncMap.Add(CommandType.CommandCode70, new PacketHandler<GetAssistantMetaReadPacket>(HandleGetAssistantMeta));
	_typeFuncMap.Add(CommandType.CommandCode76, new PacketHandler<GetStoreProductIDListReadPacket>(HandleGetStoreProductIdList));
	_typeFuncMap.Add(CommandType.CommandCode74, new PacketHandler<ExpandPackPacket>(HandleExpandPack));
	_typeFuncMap.Add(CommandType.CommandCode75, new PacketHandler<RechargeStaminaPacket>(HandleRechargeStamina));
	_typeFuncMap.Add(CommandType.CommandCode71, new PacketHandler<VerifyPlayerRelivePacket>(HandleVerifyPlayerRelive));
	_typeFuncMap.Add(CommandType.CommandCode77, new PacketHandler<OfflineFriendPointsPacket>(HandleOfflineFriendPoints));
	_typeFuncMap.Add(CommandType.CommandCode78, new PacketHandler<BrocastTextReadPacket>(HandleBroadcastText));
	_typeFuncMap.Add(CommandType.CommandCode79, new PacketHandler<NotifyStopServerReadPacket>(HandleNotifyStopServer));
	_typeFuncMap.Add(CommandType.CommandCode81, new PacketHandler<JoinChatRoomReadPacket>(HandleJoinChatRoom));
	_typeFuncMap.Add(CommandType.CommandCode82, new PacketHandler<SyncChatRoomStatePacket>(HandleSyncChatRoomState));
	_typeFuncMap.Add(CommandType.CommandCode84, new PacketHandler<ChatMessageReadPacket>(HandleChatMessage));
	_typeFuncMap.Add(CommandType.CommandCode86, new PacketHandler<AddAdPointsReadPacket>(HandleAddAdPoints));
	_typeFuncMap.Add(CommandType.CommandCode65, new PacketHandler<LevelBeginPacket>(HandleLevelBegin));
	_typeFuncMap.Add(CommandType.CommandCode66, new PacketHandler<LevelFinishPacket>(HandleLevelFinish));
	_typeFuncMap.Add(CommandType.CommandCode90, new PacketHandler<QueryEggMachineTxtReadPacket>(HandleQueryEggMachineTxt));
	_typeFuncMap.Add(CommandType.CommandCode100, new PacketHandler<SyncStageBonusReadPacket>(HandleSyncStageBonus));
	_typeFuncMap.Add(CommandType.CommandCode101, new PacketHandler<SyncUsedInviteCodeReadPacket>(HandleSyncUsedInviteCode));
	_typeFuncMap.Add(CommandType.CommandCode140, new PacketHandler<SyncLevelDataPacket>(HandleSyncLevelData));
	_typeFuncMap.Add(CommandType.CommandCode102, new PacketHandler<SyncHandbookPacket>(HandleSyncHandbook));
	_typeFuncMap.Add(CommandType.CommandCode105, new PacketHandler<SyncPhoneNumReadPacket>(HandleSyncPhoneNum));
	_typeFuncMap.Add(CommandType.CommandCode107, new PacketHandler<CreateCommunityReadPacket>(HandleCreateCommunity));
	_typeFuncMap.Add(CommandType.CommandCode109, new PacketHandler<JoinCommunityReadPacket>(HandleJoinCommunity));
	_typeFuncMap.Add(CommandType.CommandCode111, new PacketHandler<SearchCommunityReadPacket>(HandleSearchCommunity));
	_typeFuncMap.Add(CommandType.CommandCode112, new PacketHandler<SyncCommunityIDPacket>(HandleSyncCommunityId));
	_typeFuncMap.Add(CommandType.CommandCode114, new PacketHandler<QuitCommunityReadPacket>(HandleQuitCommunity));
	_typeFuncMap.Add(CommandType.CommandCode116, new PacketHandler<FireCommunityReadPacket>(HandleFireCommunity));
	_typeFuncMap.Add(CommandType.CommandCode118, new PacketHandler<DismissCommunityReadPacket>(HandleDismissCommunity));
	_typeFuncMap.Add(CommandType.CommandCode120, new PacketHandler<SetElderReadPacket>(HandleSetElder));
	_typeFuncMap.Add(CommandType.CommandCode122, new PacketHandler<SetLeaderReadPacket>(HandleSetLeader));
	_typeFuncMap.Add(CommandType.CommandCode126, new PacketHandler<CommunitySuggestReadPacket>(HandleCommunitySuggest));
	_typeFuncMap.Add(CommandType.CommandCode124, new PacketHandler<SetupCommunityReadPacket>(HandleSetupCommunity));
	_typeFuncMap.Add(CommandType.CommandCode136, new PacketHandler<GetCommunityAwardReadPacket>(HandleGetCommunityAward));
	_typeFuncMap.Add(CommandType.CommandCode138, new PacketHandler<GetCommunityRankListReadPacket>(HandleGetCommunityRankList));
	_typeFuncMap.Add(CommandType.CommandCode129, new PacketHandler<JoinCommunityChatRoomReadPacket>(HandleJoinCommunityChatRoom));
	_typeFuncMap.Add(CommandType.CommandCode132, new PacketHandler<SyncCommunityChatRoomStatePacket>(HandleSyncCommunityChatRoomState));
	_typeFuncMap.Add(CommandType.CommandCode131, new PacketHandler<CommunityChatMessageReadPacket>(HandleCommunityChatMessage));
	_typeFuncMap.Add(CommandType.CommandCode134, new PacketHandler<ReactCommunityJoinReadPacket>(HandleReactCommunityJoin));
	_typeFuncMap.Add(CommandType.CommandCode139, new PacketHandler<ReLoginPacket>(HandleReLogin));
	_typeFuncMap.Add(CommandType.CommandCode147, new PacketHandler<GetBadgeListReadPacket>(HandleGetBadgeList));
	_typeFuncMap.Add(CommandType.CommandCode143, new PacketHandler<UpgradeBadgeReadPacket>(HandleUpgradeBadge));
	_typeFuncMap.Add(CommandType.CommandCode145, new PacketHandler<ResetBadgeReadPacket>(HandleResetBadge));
	_typeFuncMap.Add(CommandType.CommandCode141, new PacketHandler<SyncEquipedItemExPacket>(HandleSyncEquipedItemEx));
	_typeFuncMap.Add(CommandType.CommandCode150, new PacketHandler<SyncTaskPacket>(HandleSyncTask));
	_typeFuncMap.Add(CommandType.CommandCode154, new PacketHandler<SyncRewardTaskInfoPacket>(HandleSyncRewardTaskInfo));
	// CommandType.map here, and CommandType.max further down, are used as keys in the same way as
	// the numbered codes. Their values must differ from every other key in this method, or Add
	// throws and the registrations after it are skipped.
	_typeFuncMap.Add(CommandType.map, new PacketHandler<PowerUpEventReadPacket>(HandlePowerUpEvent));
	_typeFuncMap.Add(CommandType.CommandCode165, new PacketHandler<SyncAdditionalFriendReadPacket>(HandleSyncAdditionalFriend));
	_typeFuncMap.Add(CommandType.CommandCode185, new PacketHandler<SyncWorldBossExchangePacket>(HandleSyncWorldBossExchange));
	_typeFuncMap.Add(CommandType.CommandCode156, new PacketHandler<SyncCommunityHistoryChatReadPacket>(HandleSyncCommunityHistoryChat));
	// The map key is short. Some codes are cast explicitly, while the uncast ones are passed
	// directly, so their declared type must already convert implicitly to short.
	_typeFuncMap.Add((short)CommandType.CommandCode169, new PacketHandler<CommitPvPResultReadPacket>(HandleCommitPvpResult));
	_typeFuncMap.Add(CommandType.CommandCode189, new PacketHandler<SyncInsideWorldExchangePacket>(HandleSyncInsideWorldExchange));
	_typeFuncMap.Add(CommandType.CommandCode186, new PacketHandler<SyncCustomEggMachinePacket>(HandleSyncCustomEggMachine));
	_typeFuncMap.Add((short)CommandType.CommandCode171, new PacketHandler<GetPvPLogReadPacket>(HandleGetPvpLog));
	_typeFuncMap.Add(CommandType.CommandCode157, new PacketHandler<SyncVIPReadPacket>(HandleSyncVip));
	_typeFuncMap.Add((short)CommandType.CommandCode173, new PacketHandler<ResetInfiniteLevelReadPacket>(HandleResetInfiniteLevel));
	_typeFuncMap.Add((short)CommandType.CommandCode175, new PacketHandler<GetInfiniteLevelRankAwardReadPacket>(HandleGetInfiniteLevelRankAward));
	_typeFuncMap.Add(CommandType.CommandCode192, new PacketHandler<SyncInsideWorldRankReadPacket>(HandleSyncInsideWorldRank));
	_typeFuncMap.Add(CommandType.CommandCode205, new PacketHandler<GetEmblemListReadPacket>(HandleGetEmblemList));
	_typeFuncMap.Add(CommandType.CommandCode208, new PacketHandler<SetEquipedEmblemReadPacket>(HandleSetEquipedEmblem));
	_typeFuncMap.Add((short)CommandType.CommandCode161, new PacketHandler<GetStaminaToSavePacket>(HandleGetStaminaToSave));
	// Registered under CommandType.max, with the same duplicate-key rule as every other entry.
	_typeFuncMap.Add(CommandType.max, new PacketHandler<MapMiniGameChanceReadPacket>(HandleMapMiniGameChance));
	_typeFuncMap.Add(CommandType.CommandCode162, new PacketHandler<SyncMiniGameResultPacket>(HandleSyncMiniGameResult));
	_typeFuncMap.Add(CommandType.CommandCode164, new PacketHandler<SyncEasterEggPacket>(HandleSyncEasterEgg));
	_typeFuncMap.Add((short)CommandType.CommandCode177, new PacketHandler<GetCommunityLevelReadPacket>(HandleGetCommunityLevel));
	_typeFuncMap.Add((short)CommandType.CommandCode179, new PacketHandler<GetCommunityLevelFinishRankListReadPacket>(HandleGetCommunityLevelFinishRankList));
	_typeFuncMap.Add((short)CommandType.CommandCode181, new PacketHandler<SetCommunityLevelHardReadPacket>(HandleSetCommunityLevelHard));
	_typeFuncMap.Add(CommandType.CommandCode187, new PacketHandler<SyncInsideWorldPacket>(HandleSyncInsideWorld));
	_typeFuncMap.Add(CommandType.CommandCode167, new PacketHandler<InsideWorldChangeLineReadPacket>(HandleInsideWorldChangeLine));
	_typeFuncMap.Add(CommandType.CommandCode182, new PacketHandler<SyncWorldBossReadPacket>(HandleSyncWorldBoss));
	_typeFuncMap.Add(CommandType.CommandCode184, new PacketHandler<SyncWorldBossRankReadPacket>(HandleSyncWorldBossRank));
	// HandleGmTalk, HandleSyncEasterEgg and HandleSetCommunityLevelHard are registered even though
	// they only return true, so their packets are consumed without any effect instead of being
	// passed over.
	_typeFuncMap.Add(CommandType.CommandCode190, new PacketHandler<SyncLevelFightCountInfoReadPacket>(HandleSyncLevelFightCountInfo));
}

/// <summary>
/// The write lock keeps enqueueing from a network thread from interleaving with other queue access.
/// The packet is stored as given, and a null is accepted here.
/// </summary>
public virtual void EnqueuePacket (BaseNormalPacket a)
{
		// The write lock is exclusive, so this blocks while another thread holds the read lock
		// inside ProcessPacketQueue, including the time a handler is running. A packet is
		// therefore never added in the middle of a dequeue and dispatch.
		_rw_lock.EnterWriteLock();

		try
		{
			_messageQueue.Enqueue(a);
		}
		finally
		{
			// Released in finally, so an exception from Enqueue cannot leave the lock held, which
			// would block every later enqueue and process call.
			_rw_lock.ExitWriteLock();
		}
}

/// <summary>
/// Dequeues at most one packet per call, so a caller has to call this repeatedly (for example once
/// per frame) to drain a backlog. An empty queue does nothing. The outer try catches the
/// LockRecursionException that EnterReadLock throws when this thread already holds the lock, so a
/// re-entrant call is logged instead of propagating.
/// </summary>
public virtual void ProcessPacketQueue ()
{
	try{

	// The read lock stays held through the handler call. Handlers call Unity object APIs such as
	// Instantiate and FindWithTag, so this method has to run on Unity's main thread. If a handler
	// calls EnqueuePacket on the same thread, EnterWriteLock throws LockRecursionException while
	// the read lock is held, and the inner catch logs it.
	_rw_lock.EnterReadLock();

	try
	{
		// Count is checked first because Dequeue on an empty Queue throws
		// InvalidOperationException.
		if(_messageQueue.Count>0)
		{
			// The as-cast gives null for a queued null or a non-packet item. The member access
			// that follows then throws NullReferenceException, which the catch below logs. The
			// item has already left the queue, so it is not tried again.
			BaseNormalPacket packet= _messageQueue.Dequeue() as BaseNormalPacket;
			
			// The registration lookup and the fetch use different packet members, so both must
			// resolve to the same command code for a registered handler to be found.
			if(_typeFuncMap.ContainsKey(packet.m_uCmd))
			{
				// Get the callback
				Boo.Lang.ICallable method = _typeFuncMap[packet.ENU_PACKET_TYPE];
				
				// If there is a callback (if there isn't any callback then this is a request and can be ignored)
				if (null!= method)
				{
					// Call delegate
					method.Call(new object[]{ packet });
				}
			}

			// The auto-test object, when present, sees every dequeued packet, including packets
			// with no registered handler, after the handler has run.
			if (null != GameObject.FindWithTag("ServerLogicAutoTest"))
			{
				(GameObject.FindWithTag("ServerLogicAutoTest").GetComponent(typeof(MonoServerLogicAutoTest)) as MonoServerLogicAutoTest).Received(packet);
			}
		}
	}
	catch(Exception e)
	{
		// The cheating exception is the only one allowed out of this method.
		// HandleAppCheckSumError throws it on purpose. Every other handler exception is logged and
		// swallowed, so one bad packet does not stop later packets from being processed.
		if (e.Message == MoleExceptions.CHEATING_DATA_EXCEPTION)
			throw new Exception(MoleExceptions.CHEATING_DATA_EXCEPTION);
		
		// The packet has already been dequeued, so it is dropped after this log, and the next call
		// moves on to the following packet.
		SuperDebug.LogError(1, e.Message + e.StackTrace);
	}
	finally
	{
		// This finally belongs to the try that starts after EnterReadLock, so ExitReadLock runs
		// only when the lock was actually taken. It also runs when the cheating exception is
		// rethrown.
		_rw_lock.ExitReadLock();		
	}	
	
	}
	catch(System.Threading.LockRecursionException e)
	{
		// Only a LockRecursionException thrown by EnterReadLock reaches this catch, because one
		// thrown inside a handler is caught by the inner catch first. Nothing was dequeued in that
		// case, so the packet waits for a later call. The rethrown cheating exception is a plain
		// Exception, so it passes this catch and leaves the method.
		SuperDebug.Log(1, "LockRecursionException:type=" + e.GetType() + "; message=" + e.Message);
	}
}

/// <summary>
/// Only logs the keep-alive time from the packet; nothing is stored.
/// </summary>
public static  bool HandleKeepLive (KeepLivePacket a)
	{
		SuperDebug.Log(1, "Keep Live:"+a.GetKeepLiveTime());
		return true;
	}
	
/// <summary>
/// Only logs how many friends the packet carries; this handler stores nothing.
/// </summary>
public static  bool HandleQueryFriendList (QueryFriendListReadPacket a)
	{
		SuperDebug.Log(1, "New Friends Count:"+a.CountFriends());
		return true;
	}
	
/// <summary>
/// The packet applies its own notifications, and the handler adds nothing else.
/// </summary>
public static  bool HandleQueryNotificationList (QueryNotificationListReadPacket a)
	{
		a.ApplyNotifications();
		return true;
	}
	
/// <summary>
/// Each result maps to a pair of text ids. An unlisted result throws, and the dispatcher logs that
/// exception as an error. The full-list and target-full results share the same texts.
/// </summary>
public static  bool HandleAddFriend (AddFriendReadPacket a)
	{
		int entryTextID = 0;
		int buttonTextID = 0;
		// Each branch picks a first and a second dialog text. For example, ResultAlreadySent gives
		// AddFriendMessageTextId with FriendRequestSentTextId, and ResultAccepted gives
		// AddFriendTitleTextId with FriendRequestAcceptedTextId.
		int result = a.GetResult();
		if(result == AddFriendReadPacket.ResultFailed)
		{
			entryTextID = AddFriendTitleTextId;
			buttonTextID = AddFriendStatusTextId;
		}
		else if(result == AddFriendReadPacket.ResultSent)
		{
			entryTextID = AddFriendMessageTextId;
			buttonTextID = FriendSearchTextId;
		}
		else if(result == AddFriendReadPacket.ResultAlreadySent)
		{
			entryTextID = AddFriendMessageTextId;
			buttonTextID = FriendRequestSentTextId;
		}
		else if(result == AddFriendReadPacket.ResultAlreadyFriend)
		{
			entryTextID = AddFriendMessageTextId;
			buttonTextID = FriendRequestFailedTextId;
		}
		else if(result == AddFriendReadPacket.ResultFriendListFull)
		{
			entryTextID = AddFriendMessageTextId;
			buttonTextID = FriendRequestRejectedTextId;
		}
		else if(result == AddFriendReadPacket.ResultAccepted)
		{
			entryTextID = AddFriendTitleTextId;
			buttonTextID = FriendRequestAcceptedTextId;
		}
		else if(result == AddFriendReadPacket.ResultTargetListFull)
		{
			entryTextID = AddFriendMessageTextId;
			buttonTextID = FriendRequestRejectedTextId;
		}
		else
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		
		// The new dialog is renamed, but it is then looked up by its tag, so the lookup relies on
		// the prefab's tag rather than on the name set here.
		if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
		{
			// The dialog is built only when no single-button dialog is open. A result that arrives
			// while one is open shows nothing, but the request status below is still reset.
			GameObject dialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			dialog.name = "AddFriendRstDialog";
			
			(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(entryTextID, buttonTextID, null);
		}
		
		// The request status is reset only from the pending state.
		if( RequestStatusManager.IsPending(RequestStatusManager.AddFriendRequest) )
			RequestStatusManager.SetIdle(RequestStatusManager.AddFriendRequest);
			
		return true;
	}

/// <summary>
/// ResultFailed and ResultSucceeded choose the same pair of texts, and ResultListFull swaps in the
/// rejected text. These three results fall through to the dialog code, while any other result takes
/// the notification branch and returns early.
/// </summary>
public static  bool HandleAnswerNotification (AnswerNotificationReadPacket a)
	{
		int entryTextID = 0;
		int buttonTextID = 0;
		int result = a.GetResult();
		if(result == AnswerNotificationReadPacket.ResultFailed)
		{
			entryTextID = AddFriendMessageTextId;
			buttonTextID = FriendRequestFailedTextId;
		}
		else if(result == AnswerNotificationReadPacket.ResultSucceeded)
		{
			entryTextID = AddFriendMessageTextId;
			buttonTextID = FriendRequestFailedTextId;
		}
		else if(result == AnswerNotificationReadPacket.ResultListFull)
		{
			entryTextID = AddFriendMessageTextId;
			buttonTextID = FriendRequestRejectedTextId;
		}
		else
		{
			// The remaining results clear the notification's extra data and save it. No dialog is
			// shown in that case.
			NotificationItemV2 notification = FriendGeneralLogicV2.FindNotification(QueryNotificationListReadPacket.FriendNotificationType, (int)a.GetNotificationId());
			// If no notification with that id is stored, nothing is changed, saved or played, and
			// the handler still returns true.
			if(null != notification)
			{
				notification.SetExtraData(0);
				
				FriendGeneralLogicV2.SaveData((byte)2);
				
				if (null != GameObject.FindWithTag("MainMenuTab"))
					(GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)) as MonoMainMenuTab).GetUIAudioManager().PlaySound(AudioData.SoundIndex2);
			}
			return true;
		}
		
		// Unlike the add-friend handler, this path initialises an already open dialog with the new
		// text instead of leaving it alone.
		if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
			GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") ).name = "GeneralSingleButtonDialog";
		(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(entryTextID, buttonTextID, null);
				
		// GameObject.Find matches by name, and Instantiate names the copy after the prefab with a
		// (Clone) suffix. The rename is what lets the Find on the next line locate the new page.
		// An already open page is not initialised again.
		if(null == GameObject.Find("NotificationBoxPageManager"))
		{
			GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/Friend/NotificationBoxPageManager") ).name = "NotificationBoxPageManager";
			(GameObject.Find("NotificationBoxPageManager").GetComponent(typeof(MonoNotificationBoxPageManager)) as MonoNotificationBoxPageManager).Init();
		}
		
		return true;
	}
	
/// <summary>
/// Removing a friend invalidates the cached friend ranking. Like RefreshFriendList and
/// HandleGetPlayerMeta, this handler clears the cache right after the change, then refreshes the
/// friend page only when it is open.
/// </summary>
public static  bool HandleDeleteFriend (DeleteFriendReadPacket a)
	{
		// A friend id of 0 is ignored.
		if(a.GetFriendId() != 0)
		{
			FriendGeneralLogicV2.RemoveFriend(a.GetFriendId());
			FriendRankDataLogic.ClearCache();
			if(null != GameObject.Find("FriendBoxPageManager"))
				(GameObject.Find("FriendBoxPageManager").GetComponent(typeof(MonoFriendBoxPageManager)) as MonoFriendBoxPageManager).Refresh();
		}
		
		return true;
	}
	
/// <summary>
/// Codes other than 0, 1 and 2 change nothing, whether or not the rename page is open. GetRetcode
/// is read again in each test, so each comparison reads the packet afresh.
/// </summary>
public static  bool HandleModifyNickname (ModifyNicknameReadPacket a)
	{
		// Without the rename page, only result 2 is applied. The nickname is stored and no UI is
		// touched.
		if(null == GameObject.Find("ModifyNickNamePageManager"))
		{
			if(a.GetRetcode() == 2)
			{
				PlayerGeneralLogicV2.SetNickName(a.GetNickName());
			}
			return true;
		}
		
		// Results 0 and 1 show the same error text. Result 1 also puts the returned name back into
		// the input field.
		if(a.GetRetcode() == 0)
		{
			(GameObject.Find("ModifyNickNamePageManager").GetComponent(typeof(MonoModifyNickNamePageManager)) as MonoModifyNickNamePageManager).SetErrorTextID(10128);
		}
		else if(a.GetRetcode() == 1)
		{
			(GameObject.Find("ModifyNickNamePageManager").GetComponent(typeof(MonoModifyNickNamePageManager)) as MonoModifyNickNamePageManager).SetErrorTextID(10128);
			(GameObject.Find("ModifyNickNamePageManager").GetComponent(typeof(MonoModifyNickNamePageManager)) as MonoModifyNickNamePageManager).SetInputText(a.GetNickName());
		}
		else if(a.GetRetcode() == 2)
		{
			(GameObject.Find("ModifyNickNamePageManager").GetComponent(typeof(MonoModifyNickNamePageManager)) as MonoModifyNickNamePageManager).BackCallBack();
			// With the page open, BackCallBack runs first and the nickname is stored after it. The
			// stored name is the one the packet returned, not the text typed into the field.
			PlayerGeneralLogicV2.SetNickName(a.GetNickName());
		}
		
		return true;
	}
	
/// <summary>
/// Shared by HandleGetPlayerMeta mode 0 and HandleSyncAdditionalFriend. The whole friend list is
/// replaced, the rank cache cleared, and the friend page refreshed if it is open.
/// </summary>
private static  void RefreshFriendList (List<FriendItemV2> a)
	{
		FriendGeneralLogicV2.ReplaceFriends(a);
		FriendRankDataLogic.ClearCache();
		if(null != GameObject.Find("FriendBoxPageManager") )
			( GameObject.Find("FriendBoxPageManager").GetComponent(typeof(MonoFriendBoxPageManager)) as MonoFriendBoxPageManager).Refresh();
	}

public static  bool HandleGetPlayerMeta (GetPlayerMetaReadPacket a)
	{
		// Mode 0 replaces the friend list and mode 2 sets the extra friends. Any other mode is a
		// player lookup, and a count of 0 means no player was found.
		if(a.GetMode() == 0)
		{
			RefreshFriendList(a.GetFriends());
		}
		else if(a.GetMode() == 2)
		{
			FriendGeneralLogicV2.SetExtraFriends(a.GetFriends());
		}
		else if(a.GetCount() == 0)
		{
			if(null != GameObject.Find("FriendSearchPageManager"))
				(GameObject.Find("FriendSearchPageManager").GetComponent(typeof(MonoFriendSearchPageManager)) as MonoFriendSearchPageManager).Init(MonoFriendSearchPageManager.FROM_TOP_TO_FRIEND_SEARCH, LocalizationGeneralLogicData.GetText(FriendSearchTextId));
		}
		else
		{
			List<FriendItemV2> friendList = a.GetFriends();
			// A lookup must return exactly one player; any other count makes the handler return
			// false. A non-zero established time means the player is already a friend, so the
			// player is added instead of being shown.
			if(1==friendList.Count)
			{
				// The single element is the looked-up player, and every branch below acts on it.
				FriendItemV2 player = friendList[0];
				if(0!=player.GetEstablishedTime())
				{
					FriendGeneralLogicV2.AddFriend(player);
					FriendRankDataLogic.ClearCache();
				}
				else
				{
					// The screen for the looked-up player is chosen by which page is open, in a
					// fixed order: friend search, notifications, member detail, friend box, then
					// player detail. Only the first match acts. When none of them is open, the
					// player is neither shown nor stored.
					if( null!= GameObject.FindWithTag("FriendSearchPageManager") )
					{
						// The detail dialog is created only when none exists, so an open detail
						// dialog keeps showing its earlier player.
						if(null== GameObject.FindWithTag("ViewFriendDetailDialog") )
						{
							(GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/ViewFriendDetailDialog")) as GameObject).name = "ViewFriendDetailDialog";
							
							(GameObject.FindWithTag("ViewFriendDetailDialog").GetComponent(typeof(MonoViewFriendDetailDialog)) as MonoViewFriendDetailDialog).Init(0, player, MonoViewFriendDetailDialog.FROM_SEARCH_FRIEND);
						}
					}
					else if( null!= GameObject.FindWithTag("NotificationBoxPageManager") )
					{				
						if(null== GameObject.FindWithTag("ViewFriendDetailDialog") )
						{
							(GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/ViewFriendDetailDialog")) as GameObject).name = "ViewFriendDetailDialog";
							
							(GameObject.FindWithTag("ViewFriendDetailDialog").GetComponent(typeof(MonoViewFriendDetailDialog)) as MonoViewFriendDetailDialog).Init(0, player,MonoViewFriendDetailDialog.FROM_NOTIFICATION);
						}
					}
					else if( null!= GameObject.FindWithTag("ViewMemberDetailDialog") )
					{
						// remove dialog
						if(null != GameObject.FindWithTag("ViewMemberDetailDialog") )
							(GameObject.FindWithTag("ViewMemberDetailDialog").GetComponent(typeof(MonoViewMemberDetailDialog)) as MonoViewMemberDetailDialog).Destroy();
						
						// Stays 0 when neither the community page nor the rank bar is open, and is
						// passed as the source to the detail page.
						int friendDetailScanior = 0;
						
						// remove member list
						if (null != GameObject.FindWithTag("MyCommunityPageManager"))
						{
							(GameObject.FindWithTag("MyCommunityPageManager").GetComponent(typeof(MonoMyCommunityPageManager)) as MonoMyCommunityPageManager).Destroy();
							
							friendDetailScanior = MonoFriendDetailPageManager.FROM_MY_COMMUNITY;
						}
						if (null != GameObject.FindWithTag("CommunityRankBoxPageMenuBar"))
						{
							// When both the community page and the rank bar exist, this overwrites
							// the FROM_MY_COMMUNITY value set above, so the rank bar's source
							// wins. A scanior that matches neither known value leaves the earlier
							// value in place.
							int scanior = (GameObject.FindWithTag("CommunityRankBoxPageMenuBar").GetComponent(typeof(MonoCommunityRankBoxPageMenuBar)) as MonoCommunityRankBoxPageMenuBar).GetScanior();
							if (scanior == MonoCommunityRankBoxPageMenuBar.FROM_MAP_PAGE)
								friendDetailScanior = MonoFriendDetailPageManager.FROM_COMMUNITY_RANK_BOX_PAGE_VIA_MAP;
							else if (scanior == MonoCommunityRankBoxPageMenuBar.FROM_MY_COMMUNITY_PAGE)
								friendDetailScanior = MonoFriendDetailPageManager.FROM_COMMUNITY_RANK_BOX_PAGE_VIA_MY_COMMUNITY;
							
							(GameObject.FindWithTag("CommunityRankBoxPageMenuBar").GetComponent(typeof(MonoCommunityRankBoxPageMenuBar)) as MonoCommunityRankBoxPageMenuBar).Destroy();
						}
						
						// create friend detail page
						if(null == GameObject.FindWithTag("FriendDetailPageManager"))
						{
							(GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendDetailPageManager")) as GameObject).name = "FriendDetailPageManager";
						
							(GameObject.FindWithTag("FriendDetailPageManager").GetComponent(typeof(MonoFriendDetailPageManager)) as MonoFriendDetailPageManager).Init(player, friendDetailScanior);
						}
					}
					else if( null!= GameObject.FindWithTag("FriendBoxPageManager") )
					{
						(GameObject.FindWithTag("FriendBoxPageManager").GetComponent(typeof(MonoFriendBoxPageManager)) as MonoFriendBoxPageManager).ShowFriendMemberDetail(player);
					}
					else if (null != GameObject.FindWithTag("ViewPlayerDetailDialog"))
					{
						(GameObject.FindWithTag("ViewPlayerDetailDialog").GetComponent(typeof(MonoViewPlayerDetailDialog)) as MonoViewPlayerDetailDialog).ShowPlayerDetail(player);
					}
				}
			}
			else
				return false;
		}
		
		return true;
	}

	public static  bool HandleInvite (InviteReadPacket a)
	{					
		// The invite status changes only from the pending state. Result 3 takes one branch; all
		// other results store the result code as the value.
		if( RequestStatusManager.IsPending(RequestStatusManager.InviteRequest) )
		{
			if(a.GetResult() == 3)
				RequestStatusManager.SetDone(RequestStatusManager.InviteRequest);
			else
			{
				RequestStatusManager.SetRefused(RequestStatusManager.InviteRequest);
				RequestStatusManager.SetValue(RequestStatusManager.InviteRequest, a.GetResult());
				
			}
		}
		
		// The result is logged for every answer, whether or not the request was pending.
		SuperDebug.Log(1, "OnInvite retcode="+a.GetResult());
		
		return true;
	}

	public static  bool HandleRegister (RegisterReadPacket a)
	{		
		SuperDebug.Log(1, "OnRegister RetCode:" + a.GetResult() + " UUID:" + a.GetUuid());
		
		int dialogMode = 0;
		int retCode = a.GetResult();
		
		// Results 0 to 2 are failures and set dialog mode 1. Results 3 and 4 set mode 2. Any other
		// code leaves mode 0, so only the value is stored below.
		switch(retCode)
		{
		case 0:
			SuperDebug.Log(1, "操作失败");
			dialogMode = 1;
			break;
			
		case 1:
			SuperDebug.Log(1, "已经绑定过");
			dialogMode = 1;
			break;
			
		case 2:
			SuperDebug.Log(1, "用户名密码错误");
			dialogMode = 1;
			break;

		case 3:
			SuperDebug.Log(1, "绑定成功");
			
			// Binding stores the current account name and the server's token timestamp, but it
			// does not set a user session; only result 4 does that.
			AccountGeneralLogic.SetUserName(TheBaseAccountManager.GetInstance().GetAccountName());
			AccountGeneralLogic.SetTokenTimeStamp(a.GetTokenTimeStamp());
			
			dialogMode = 2;
			break;

		case 4:
			SuperDebug.Log(1, "登录成功");
			// When the server returns a different uuid, the client returns to the server. The
			// register request status is read before that call and set again after it.
			if(PlayerGeneralLogicV2.GetUuid() != a.GetUuid())
			{
				bool rtnAccessFlag = RequestStatusManager.IsPending(RequestStatusManager.RegisterRequest);
				GeneralLogicManagerV2.ReturnToServer(ServerGeneralLogic.GetCurrentServerId());
				if(rtnAccessFlag)
					RequestStatusManager.SetPending(RequestStatusManager.RegisterRequest);
			}
			
			// The session is set for result 4 whether or not the uuid changed. When ReturnToServer
			// ran, this comes after it, so the uuid and player id written here are the last ones
			// this handler sets.
			GeneralLogicManagerV2.SetUserSession(a.GetUuid(), a.GetPlayerId() );
			
			SuperDebug.Log(1, "~~~~~~~~~~~~~~~~~~~~~~ AccountName: "+TheBaseAccountManager.GetInstance().GetAccountName() );
			AccountGeneralLogic.SetUserName(TheBaseAccountManager.GetInstance().GetAccountName());
			AccountGeneralLogic.SetTokenTimeStamp(a.GetTokenTimeStamp());
			
			dialogMode = 2;
			
			break;
		}

		// The result code is stored for every result, before the state branches below.
		RequestStatusManager.SetValue(RequestStatusManager.RegisterRequest, retCode);
		
		// The status moves only from pending. A pending request with mode 0, from any code above
		// 4, keeps its pending status and only gets the value stored above.
		if(RequestStatusManager.IsPending(RequestStatusManager.RegisterRequest))
		{
			if(dialogMode == 1)
				RequestStatusManager.SetRefused(RequestStatusManager.RegisterRequest);
			else if(dialogMode == 2)
			{
				RequestStatusManager.SetDone(RequestStatusManager.RegisterRequest);

				// LOGIN_FINISHED is set only on success, and only for third-party channels.
				if(TheBaseAccountManager.GetInstance().IsThirdPartyChannel())
					MonoTheIndex.LOGIN_FINISHED = true;
			}
		}
		
		return true;
	}

	public static  bool HandleSpUpdate (SPReadPacket a)
	{
		// The two arrays are read as parallel arrays indexed by the length of the id array, so the
		// values array must be at least as long.
		byte[] spID = a.GetSpIds();
		short[] value = a.GetSpValues();
		// For example, ids {3, 7} with values {10, 20} set entry 3 to 10 and entry 7 to 20. An
		// empty id array changes nothing.
		for(int i=0;i<spID.Length;i++) SPGeneralLogic.SetSpValue(spID[i], value[i]);
		
		return true;
	}

	/// <summary>
	/// Copies the server endpoints from the packet into Unity's static Network and MasterServer
	/// settings, each read through its index constant. The proxy gets an address only; no proxy
	/// port is set here.
	/// </summary>
	public static  bool HandleGetDSvrList (GetDSvrListReadPacket a)
	{				
		Network.connectionTesterIP = a.GetAddress(GetDSvrListReadPacket.ConnectionTesterIndex);
		Network.connectionTesterPort = a.GetPort(GetDSvrListReadPacket.ConnectionTesterIndex);
					
		Network.natFacilitatorIP = a.GetAddress(GetDSvrListReadPacket.NatFacilitatorIndex);
		Network.natFacilitatorPort = a.GetPort(GetDSvrListReadPacket.NatFacilitatorIndex);
		
		Network.proxyIP = a.GetAddress(GetDSvrListReadPacket.ProxyIndex);
		
		MasterServer.ipAddress = a.GetAddress(GetDSvrListReadPacket.MasterServerIndex);
		MasterServer.port = a.GetPort(GetDSvrListReadPacket.MasterServerIndex);
		
		return true;
	}

	/// <summary>
	/// When the bonus page is closed, the result is only logged. The page receives the result
	/// narrowed to a byte.
	/// </summary>
	public static  bool HandleExchangeKey (ExchangeKeyReadPacket a)
	{
		SuperDebug.Log(1, "exchangeResult = " + a.GetResult());
		
		if(null != GameObject.FindWithTag("BonusPageManager"))
			(GameObject.FindWithTag("BonusPageManager").GetComponent(typeof(MonoBonusPageManager)) as MonoBonusPageManager).ShowResult((byte)a.GetResult());
		
		return true;
	}

	/// <summary>
	/// All receipt handling happens in ApplyReceiptResults; this handler only passes the results
	/// through.
	/// </summary>
	public static  bool HandleIapReceipt (IAPReceiptReadPacket a)
	{
		BankGeneralLogicV2.ApplyReceiptResults(a.GetReceiptResults());
		
		return true;
	}

	public static  bool HandlePlayerLogin (PlayerLoginPacket a)
	{			
		long temPlayerID = a.GetRecvId();
		string temUUID = a.GetRecvUuid();
		// The id is cast to int before the test, so only its low 32 bits are compared with 0. A
		// zero id shows the already-online dialog and logs out.
		if(0 == (int)temPlayerID)
		{
			if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
			{
				// The component is taken from the new object itself, not found again by tag, and
				// the tutorial is told to ignore this dialog. The dialog is skipped when a
				// single-button dialog is already open.
				GameObject dialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
				(dialog.GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(LoginFailTitleTextId, AlreadyOnlineTextId, LoginFailButtonTextId, null);
				(dialog.GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).SetIgnoreTutorial();
				dialog.name = "FailLogInDialog";
			}
				
			// Logout runs whether or not the dialog was created, and this path returns false.
			MonoNetworkManagerV2.GetInstance().Logout();
			SuperDebug.Log(1, "已经本账号已经在线，请确认后重试!");
			return false;
		}
		else
		{
			SuperDebug.Log(1, "服务器登录成功!! UID="+temPlayerID);
			
			// The id and uuid are stored before any request is sent, because the following
			// requests are built after the login state is set.
			if(LoadingWheel.IsVisible())
				LoadingWheel.Hide();
				
			// The player logic stores the id narrowed to int, while ProtocolHead.Uin keeps the
			// full long value.
			PlayerGeneralLogicV2.SetUserId((int)temPlayerID);
			ProtocolHead.Uin = temPlayerID;
	
			PlayerGeneralLogicV2.SetUuid(temUUID);
					
			MonoNetworkManagerV2.GetInstance().SetUUIDOnly(temUUID);
		
			// The notification query is built from FriendGeneralLogicV2.GetMaxReceivedNotifId. The
			// requests after it go out in a fixed order: assistants, stage bonus, then, on the
			// index only, player meta, play data and machine texts, and finally the chat room
			// join.
			QueryNotificationListWritePacket reqNotificationListPck = new QueryNotificationListWritePacket( FriendGeneralLogicV2.GetMaxReceivedNotifId() );
			bool pckReturn = MonoNetworkManagerV2.GetInstance().SendPack(reqNotificationListPck);
			
			GetAssistantMetaWritePacket reqGetAssistantMetaPck = new GetAssistantMetaWritePacket();
			pckReturn = MonoNetworkManagerV2.GetInstance().SendPack(reqGetAssistantMetaPck);
			
			SyncStageBonusWritePacket syncStageBonus = new SyncStageBonusWritePacket(0);
			pckReturn = MonoNetworkManagerV2.GetInstance().SendPack(syncStageBonus);
			
			// Player data, play data and machine texts are requested only while the index loading
			// screen is present.
			if(GameObject.Find("IndexLoading") != null)
			{
				GetPlayerMetaWritePacket reqPlayerMetaPck = new GetPlayerMetaWritePacket(0);
				pckReturn = MonoNetworkManagerV2.GetInstance().SendPack(reqPlayerMetaPck);
				
				QueryPlayDataWritePacket readPlayDataPck = new QueryPlayDataWritePacket((byte)100);
				pckReturn = MonoNetworkManagerV2.GetInstance().SendPack(readPlayDataPck);
				
				QueryEggMachineTxtWritePacket reqGetMachineTxtPack = new QueryEggMachineTxtWritePacket();
				pckReturn = MonoNetworkManagerV2.GetInstance().SendPack(reqGetMachineTxtPack);
			}
			
			JoinChatRoomWritePacket joinChatRoomPacket = new JoinChatRoomWritePacket(0);
			pckReturn = MonoNetworkManagerV2.GetInstance().SendPack(joinChatRoomPacket);
			
			// The asset-bundle CRC packet goes out only when logging and the debug build flag are
			// both on.
			if(GlobalVars.IsLoggingEnabled && GlobalVars.IsDebugBuild){
				AssetBundleCRCWritePacket abCRCPacket = new AssetBundleCRCWritePacket( AntiCheatLogicData.GetProcessFlags() );
				pckReturn = MonoNetworkManagerV2.GetInstance().SendPack(abCRCPacket);
			}
			
	   		// Purchase restoring comes after all login requests have been handed to SendPack.
	   		if(MiscData.HasPendingPurchase() == true)
				BankGeneralLogicV2.RestorePurchases(MonoStoreItemBoxPageManager.FROM_LOGIN_IMPLICIT);
		}
		
		return true;
	}

	/// <summary>
	/// The player's data, asked for at the login; on the index it moves the game on, through the
	/// loading scene, to the main menu the entry chose.
	/// </summary>
	public static  bool HandleQueryPlayerData (QueryPlayerDataReadPacket a)
	{
		PlayerGeneralLogicV2.SetExpLevel(a.GetExpLevel());
		PlayerGeneralLogicV2.SetExpForNextLevel(a.GetExpForNextLevel());
		PlayerGeneralLogicV2.SetHardCoins(a.GetHardCoins());
		PlayerGeneralLogicV2.SetSoftCoins(a.GetSoftCoins());
		PlayerGeneralLogicV2.SetFriendPoint(a.GetFriendPoint());
		PlayerGeneralLogicV2.SetNickName(a.GetNickName());
		StoryGeneralLogic.InitStoryProgress(a.GetStoryProgress());
		
		if(GameObject.Find("IndexLoading") != null)
		{
			// The next scene is only recorded here, and the scene actually loaded is the loading
			// menu. Both calls happen only while the index loading object exists.
			SceneGeneralLogic.setLevelProcessFileName(MonoTheIndex.GetNextScene());
			Application.LoadLevel(SceneGeneralLogicDataV2.LoadingMenuSceneName);
		}
		return true;
	}

	public static  bool HandleGetConnSvrInfo (GetConnSvrInfoReadPacket a)
	{
		SuperDebug.Log(1, "GetConnSvrInfo: add:" + a.GetAddress() +";port:" + a.GetPort());
		
		// The client logs out of the current connection before checking the level or connecting to
		// the new address.
		MonoNetworkManagerV2.GetInstance().Logout(false);//send logouts
		
		// When the level is too low, the client does not connect. It shows a dialog and closes the
		// touch-to-continue screen.
		if(SPGeneralLogic.IsLevelTooLow())
		{
			GameObject dialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			// The dialog gets the LevelLowDialog tag rather than a new name, so lookups for the
			// general single-button tag do not find it.
			dialog.tag = "LevelLowDialog";
			(dialog.GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(LevelLowTitleTextId, LevelLowMessageTextId, LevelLowButtonTextId, new ButtonCallback(SPGeneralLogic.OnLevelLowConfirm));
			if ( null != GameObject.FindWithTag("TouchToContinue") )
				(GameObject.FindWithTag("TouchToContinue").GetComponent( typeof(MonoTouchToContinue)) as MonoTouchToContinue).Destroy();
		}
		else if(MonoNetworkManagerV2.GetInstance().SetNetAddrPort( a.GetAddress(), a.GetPort()))
		{
			// Connect runs only when SetNetAddrPort returns true. A false return leaves the client
			// logged out from the call above, with no new connection.
			MonoNetworkManagerV2.GetInstance().Connect();
		}
		
		return true;
	}

	/// <summary>
	/// Registered, but the packet is not read and nothing changes.
	/// </summary>
	public static  bool HandleGmTalk (GMTalkPacket a)
	{
		return true;
	}

	public static  bool HandleSyncPackData (SyncPackDataPacket a)
	{
		int op = a.GetOperation();
		List<EquipmentMetaBase> lst = a.GetEquipments();
		// Operation 1 clears the stored equipment before adding, so the packet replaces the full
		// set. Operations 2 and 3 only add, and 4 removes by uid. Other operations change nothing,
		// but the sort and save still run.
		if(op == 1)EquipmentGeneralLogic.ClearEquipments();
		// The operation is checked again for each item inside the loop. An empty list with
		// operation 1 leaves the stored equipment cleared and empty, and the sort and save still
		// run.
		for(int i=0;i<lst.Count;i++)
		{
			switch(op)
			{
				case 1:
				case 2:
				case 3:
					EquipmentGeneralLogic.AddEquipment(lst[i]);
					break;
				case 4:
					EquipmentGeneralLogic.RemoveEquipmentById(lst[i].GetUid());
					break;
			}
		}
		
		EquipmentGeneralLogic.ApplySortMode();
		EquipmentGeneralLogic.SaveStoredState();
		
		if(GameObject.FindWithTag("EquipmentBoxPageManager") != null)
			(GameObject.FindWithTag("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager)) as MonoEquipmentBoxPageManager).Refresh();
		
		return true;
	}

	public static  bool HandleEquipmentPowerUp (EquipmentPowerUpPacket a)
	{
		// A GameObject converts to bool as true when it exists, so the animation is skipped while
		// the auto-test object is present.
		if(!GameObject.FindWithTag("ServerLogicAutoTest"))
		{
			// GameObject.Find matches by name, and Instantiate names the copy with a (Clone)
			// suffix. The rename is what lets the Find below locate the new page. The same pattern
			// is used for every page created by name in this class.
			if(null == GameObject.Find("EquipmentPowerUpAniPageManager"))
				(GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentPowerUpAniPageManager")) as GameObject).name = "EquipmentPowerUpAniPageManager";
				
			(GameObject.Find("EquipmentPowerUpAniPageManager").GetComponent(typeof(MonoEquipmentPowerUpAniPageManager)) as MonoEquipmentPowerUpAniPageManager)
				.Init(a.GetEquipment(), MonoEquipmentPowerUpAniPageManager.FROM_POWER_UP_TO_POWER_UP_ANI, a.GetPreviousLevel(), a.GetPreviousExp(), a.GetMaterials());
		}
		
		return true;
	}

	public static  bool HandleEquipmentEvoUp (EquipmentEvoUpPacket a)
	{					
		if(!GameObject.FindWithTag("ServerLogicAutoTest"))
		{
			if(null == GameObject.Find("EquipmentEvoUpAniPageManager"))
				(GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Equipment/EquipmentEvoUpAniPageManager")) as GameObject).name = "EquipmentEvoUpAniPageManager";
					
			(GameObject.Find("EquipmentEvoUpAniPageManager").GetComponent(typeof(MonoEquipmentEvoUpAniPageManager)) as MonoEquipmentEvoUpAniPageManager)
				.Init(a.GetEquipment(), MonoEquipmentEvoUpAniPageManager.FROM_EVO_UP_TO_EVO_UP_ANI);
		}
		
		// The guide is completed even when the animation was skipped.
		if( WeakGuideGeneralLogic.IsGuidePending(WeakGuideGeneralLogic.EquipmentEvoGuide) )
			WeakGuideGeneralLogic.CompleteGuide(WeakGuideGeneralLogic.EquipmentEvoGuide);
			
		return true;
	}

	public static  bool HandleUseEggMachine (UseEggMachinePacket a)
	{
		// The machine page is destroyed before the result type is checked, so it is closed even
		// when the result is an error code.
		if( null != GameObject.FindWithTag("MachinePageManager") )
			(GameObject.FindWithTag("MachinePageManager").GetComponent( typeof(MonoMachinePageManager)) as MonoMachinePageManager).Destroy();
		byte logicType = a.GetMachineType();
		// Type 1 maps to the low tier, 3 to the mid tier, 2 to the high tier and 4 to VIP. The
		// numbers are not in tier order, so add new tiers by value, not by position.
		if(logicType == 1)
		{
			// Each of the four tiers reuses one existing animation page if there is one, and only
			// the source constant passed to Init changes.
			if(null == GameObject.Find("EggMachineAniPageManager"))
				(GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Machine/EggMachineAniPageManager")) as GameObject).name = "EggMachineAniPageManager";
			(GameObject.Find("EggMachineAniPageManager").GetComponent(typeof(MonoEggMachineAniPageManager)) as MonoEggMachineAniPageManager).Init(a.GetResultItem(), MonoEggMachineAniPageManager.FROM_MACHINE_LOW_LEVEL);	
		}
		else if(logicType == 3)
		{
			if(null == GameObject.Find("EggMachineAniPageManager"))
				(GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Machine/EggMachineAniPageManager")) as GameObject).name = "EggMachineAniPageManager";
			(GameObject.Find("EggMachineAniPageManager").GetComponent(typeof(MonoEggMachineAniPageManager)) as MonoEggMachineAniPageManager).Init(a.GetResultItem(), MonoEggMachineAniPageManager.FROM_MACHINE_MID_LEVEL);	
		}
		else if(logicType == 2)
		{
			if(null == GameObject.Find("EggMachineAniPageManager"))
				(GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Machine/EggMachineAniPageManager")) as GameObject).name = "EggMachineAniPageManager";
			(GameObject.Find("EggMachineAniPageManager").GetComponent(typeof(MonoEggMachineAniPageManager)) as MonoEggMachineAniPageManager).Init(a.GetResultItem(), MonoEggMachineAniPageManager.FROM_MACHINE_HIGH_LEVEL);	
		}
		else if(logicType == 4)
		{
			if(null == GameObject.Find("EggMachineAniPageManager"))
				(GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Machine/EggMachineAniPageManager")) as GameObject).name = "EggMachineAniPageManager";
			(GameObject.Find("EggMachineAniPageManager").GetComponent(typeof(MonoEggMachineAniPageManager)) as MonoEggMachineAniPageManager).Init(a.GetResultItem(), MonoEggMachineAniPageManager.FROM_MACHINE_VIP_LEVEL);	
		}
		else if(logicType == 108)
		{
			// Result 108 creates a new dialog each time, without checking for an open one, and
			// uses literal text ids rather than the fields above.
			GameObject errorDialog = GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog"))as GameObject;
			errorDialog.name = "ErrorDialog";
			(errorDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(10470, 10862, null);
		}
		else if(logicType == 101)
		{
			// Results 101, 102 and 103 only log; no dialog is shown and no state changes. Results
			// 102 and 103 log the same message.
			SuperDebug.Log(1, "Friend Points Not Enough, Need : "+a.GetResultItem());	
		}
		else if(logicType == 103)
		{
			SuperDebug.Log(1, "Hard Coins Not Enough, Need : "+a.GetResultItem());	
		}
		else if(logicType == 102)
		{
			SuperDebug.Log(1, "Hard Coins Not Enough, Need : "+a.GetResultItem());	
		}
		else
		{
			// Unpacks the result item as an 8-bit type, a 16-bit id and an 8-bit level. For
			// example, 0x01002A05 logs Type=1, ID=42 and Level=5.
			SuperDebug.Log(1, "Test EggMachine Type="+(a.GetResultItem()>>24)+";ID="+((a.GetResultItem()&0x00FFFF00)>>8)+";Level="+(a.GetResultItem()&0x000000FF));
		}
	
		return true;
	}

	/// <summary>
	/// Same branch layout as HandleUseEggMachine, but the whole list of result items goes to the
	/// animation page. Results 101 to 103 do nothing at all, not even log.
	/// </summary>
	public static  bool HandleUseEggMachineChain (UseEggMachineChainPacket a)
	{
		if( null != GameObject.FindWithTag("MachinePageManager") )
			(GameObject.FindWithTag("MachinePageManager").GetComponent( typeof(MonoMachinePageManager)) as MonoMachinePageManager).Destroy();
		
		byte logicType = a.GetMachineType();
		if(logicType == 1)
		{
			if(null == GameObject.Find("EggMachineAniPageManager"))
				(GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Machine/EggMachineAniPageManager")) as GameObject).name = "EggMachineAniPageManager";
			(GameObject.Find("EggMachineAniPageManager").GetComponent(typeof(MonoEggMachineAniPageManager)) as MonoEggMachineAniPageManager)
				.Init(a.GetResultItems(), MonoEggMachineAniPageManager.FROM_MACHINE_LOW_LEVEL);	
		}
		else if(logicType == 3)
		{
			if(null == GameObject.Find("EggMachineAniPageManager"))
				(GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Machine/EggMachineAniPageManager")) as GameObject).name = "EggMachineAniPageManager";
			(GameObject.Find("EggMachineAniPageManager").GetComponent(typeof(MonoEggMachineAniPageManager)) as MonoEggMachineAniPageManager)
				.Init(a.GetResultItems(), MonoEggMachineAniPageManager.FROM_MACHINE_MID_LEVEL);	
		}
		else if(logicType == 2)
		{
			if(null == GameObject.Find("EggMachineAniPageManager"))
				(GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Machine/EggMachineAniPageManager")) as GameObject).name = "EggMachineAniPageManager";
			(GameObject.Find("EggMachineAniPageManager").GetComponent(typeof(MonoEggMachineAniPageManager)) as MonoEggMachineAniPageManager)
				.Init(a.GetResultItems(), MonoEggMachineAniPageManager.FROM_MACHINE_HIGH_LEVEL);	
		}
		else if(logicType == 4)
		{
			if(null == GameObject.Find("EggMachineAniPageManager"))
				(GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Machine/EggMachineAniPageManager")) as GameObject).name = "EggMachineAniPageManager";
			(GameObject.Find("EggMachineAniPageManager").GetComponent(typeof(MonoEggMachineAniPageManager)) as MonoEggMachineAniPageManager)
				.Init(a.GetResultItems(), MonoEggMachineAniPageManager.FROM_MACHINE_VIP_LEVEL);	
		}
		else if(logicType == 108)
		{
			GameObject errorDialog = GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog"))as GameObject;
			errorDialog.name = "ErrorDialog";
			(errorDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(10470, 10862, null);
		}
		else if(logicType == 101)
		{
			
		}
		else if(logicType == 103)
		{
			
		}
		else if(logicType == 102)
		{
			
		}
		else
		{
			// Unlisted types log only the type; no item is unpacked.
			SuperDebug.Log(1, "Test EggMachine Chain Type="+a.GetMachineType());
		}
	
		return true;
	}

	public static  bool HandleSendMail (SendMailReadPacket a)
	{
		// Only send result 2 shows a dialog.
		if(a.GetSendResult() == 2)
		{
			// Init receives SendMailTitleTextId first and AddFriendStatusTextId second. Send
			// results other than 2 return without any dialog.
			int msgID = AddFriendStatusTextId;
			int buttonTextID = SendMailTitleTextId;
			
			if (null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
				GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") ).name = "GeneralSingleButtonDialog";
			(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(buttonTextID, msgID, null);
		}
		
		return true;
	}

	/// <summary>
	/// An empty answer leaves the previous sorted list in place instead of clearing it.
	/// </summary>
	public static  bool HandleGetAssistantMeta (GetAssistantMetaReadPacket a)
	{
		if(a.GetCount() > 0)
			FriendGeneralLogicV2.SetSortedFriends(a.GetAssistants() );
			
		return true;
	}

	/// <summary>
	/// Both arrays are passed on unchanged in one call.
	/// </summary>
	public static  bool HandleGetStoreProductIdList (GetStoreProductIDListReadPacket a)
	{
		BankGeneralLogicV2.SetProductList(a.GetProductIds(), a.GetPrices() );
		
		return true;
	}

	public static  bool HandleExpandPack (ExpandPackPacket a)
	{
		// Only a capacity of 30 or more is applied. The expand page still receives any capacity.
		if(a.GetCapacity() >= 30)
		{
			// For example, a capacity of 40 is stored and the sound plays, while a capacity of 20
			// is stored nowhere and only reaches the expand page below.
			EquipmentGeneralLogic.SetCapacity((int)a.GetCapacity());
			if (null != GameObject.FindWithTag("MainMenuTab"))
			(GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)) as MonoMainMenuTab).GetUIAudioManager().PlaySound(AudioData.SoundIndex2);
		}
		
		if( null != GameObject.Find("ExpandPackPageManager") )
			(GameObject.Find("ExpandPackPageManager").GetComponent( typeof(MonoExpandPackPageManager)) as MonoExpandPackPageManager).InitForResult(a.GetCapacity());
			
		return true;
	}

	public static  bool HandleRechargeStamina (RechargeStaminaPacket a)
	{
		// Result 2 and all other results set different request states.
		if(a.GetResult() == 2)
		{
			// Unlike the daily bonus and relive answers, this one has no pending check, so the
			// status is overwritten whatever state it was in.
			RequestStatusManager.SetDone(RequestStatusManager.RechargeStaminaRequest);
			if (null != GameObject.FindWithTag("MainMenuTab"))
				(GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)) as MonoMainMenuTab).GetUIAudioManager().PlaySound(AudioData.SoundIndex2);
		}
		else
			RequestStatusManager.SetRefused(RequestStatusManager.RechargeStaminaRequest);
		return true;
	}

	public static  bool HandleVerifyPlayerRelive (VerifyPlayerRelivePacket a)
	{
		// The save-me dialog's revive: paid, the fallen revive; refused, the offer is made again.
		if( RequestStatusManager.IsPending(RequestStatusManager.ReliveRequest) && MonoBasicLevel.levelManager != null )
		{
			// The request is marked done before either branch, so a refused revive also ends the
			// pending request. Without a level manager, nothing happens even when the request is
			// pending.
			RequestStatusManager.SetDone(RequestStatusManager.ReliveRequest);
			if( a.GetRetCode() == VerifyPlayerRelivePacket.ResultSuccess )
				MonoBasicLevel.levelManager.Relive();
			else
				MonoBasicLevel.levelManager.ShowSaveMe();
		}
		return true;
	}

	/// <summary>
	/// The outer if has no braces, and the else binds to the inner if. A request that is not
	/// pending is left unchanged whatever the result, and only a pending one becomes done or
	/// refused.
	/// </summary>
	public static  bool HandleGetDailyBonus (GetDailyBonusPacket a)
	{
		// Answers the dialog's request as the recharge answer does.
		if( RequestStatusManager.IsPending(RequestStatusManager.DailyBonusRequest) )
		if( a.GetResult() == GetDailyBonusPacket.ResultSuccess )
		{
			DailyBonusGeneralLogic.SetDailyBonusReceived();
			RequestStatusManager.SetDone(RequestStatusManager.DailyBonusRequest);
		}
		else
			RequestStatusManager.SetRefused(RequestStatusManager.DailyBonusRequest);
		return true;
	}

	public static  bool HandleOfflineFriendPoints (OfflineFriendPointsPacket a)
	{
		// The points are narrowed to short and stored through SetPageIndex.
		FriendGeneralLogicV2.SetPageIndex((short)a.GetPoints());
		
		return true;
	}

	public static  bool HandleBroadcastText (BrocastTextReadPacket a)
	{
		// The text is looked up before the dialog check and is then dropped when a single-button
		// dialog is already open. The dialog title comes from a literal text id.
		string str=LocalizationGeneralLogicData.GetText(a.GetTextId() );
		if( null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
		{
			GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name = "GeneralSingleButtonDialog";	
			(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(LocalizationGeneralLogicData.GetText(10182), str, null);
		}
			
		
		return true;
	}

    /// <summary>
    /// Logout happens first, for every packet. The notice is shown only when no single-button
    /// dialog is open, so an open dialog means the player sees no notice, though the logout still
    /// happens.
    /// </summary>
    public static bool HandleNotifyStopServer(NotifyStopServerReadPacket a)
    {
        MonoNetworkManagerV2.GetInstance().Logout();

        if (null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
        {
            GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name = "GeneralSingleButtonDialog";
            // The message and the three other strings passed to Init come from literal text ids;
            // only the two times come from the packet.
            string refreshRecordStr = LocalizationGeneralLogicData.GetText(10185);
            // The placeholders #1 and #2 are replaced with the start and the end of the stop.
            // Regex.Replace replaces every occurrence of each placeholder.
            System.Text.RegularExpressions.Regex pattern = new System.Text.RegularExpressions.Regex("#1");
            // The pattern has no regex metacharacters, so it matches the two characters literally.
            // In the replacement string, a $ followed by a digit or a brace is read as a
            // substitution rather than copied.
            if (pattern.IsMatch(refreshRecordStr))
                refreshRecordStr = pattern.Replace(refreshRecordStr, a.begin_time());
            pattern = new System.Text.RegularExpressions.Regex("#2");
            if (pattern.IsMatch(refreshRecordStr))
                refreshRecordStr = pattern.Replace(refreshRecordStr, a.GetEndTimeText());
            
            (GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(LocalizationGeneralLogicData.GetText(10183),LocalizationGeneralLogicData.GetText(10184), refreshRecordStr, LocalizationGeneralLogicData.GetText(10006), null);
        }

        return true;
    }
	
	public static  bool HandleJoinChatRoom (JoinChatRoomReadPacket a)
	{
		// The join result is applied only when the request is in the pending or idle state. Only
		// result 2 also sets the current room.
		if ( RequestStatusManager.IsPending(RequestStatusManager.JoinChatRoomRequest) || RequestStatusManager.IsIdle(RequestStatusManager.JoinChatRoomRequest) )
		{
			byte result = a.GetResult();
			// Each result stores its own channel constant as the request value. For example,
			// result 2 marks the request done, stores ExtraChannelFour and sets the current target
			// to the packet's room id. Results above 3 change nothing.
			if ( 0 == result)
			{
				RequestStatusManager.SetRefused(RequestStatusManager.JoinChatRoomRequest);
				RequestStatusManager.SetValue(RequestStatusManager.JoinChatRoomRequest, ChatGeneralLogic.SpareCounter);
			}
			else if ( 1 == result)
			{
				RequestStatusManager.SetRefused(RequestStatusManager.JoinChatRoomRequest);
				RequestStatusManager.SetValue(RequestStatusManager.JoinChatRoomRequest, ChatGeneralLogic.ExtraChannelOne);
			}
			else if ( 2 == result)
			{
				RequestStatusManager.SetDone(RequestStatusManager.JoinChatRoomRequest);
				RequestStatusManager.SetValue(RequestStatusManager.JoinChatRoomRequest, ChatGeneralLogic.ExtraChannelFour);
				ChatGeneralLogic.SetCurrentTarget(a.GetRoomId());
			}
			else if ( 3 == result)
			{
				RequestStatusManager.SetRefused(RequestStatusManager.JoinChatRoomRequest);
				RequestStatusManager.SetValue(RequestStatusManager.JoinChatRoomRequest, ChatGeneralLogic.ExtraChannelTwo);
			}
		}
		
		return true;
	}

	public static  bool HandleSyncChatRoomState (SyncChatRoomStatePacket a)
	{
		// Update 1 loads the full list. Updates 2 and 3 use only the first entry of each array, so
		// those arrays must not be empty.
		byte updateType = a.GetUpdateType();
		// Update types other than 1, 2 and 3 are ignored.
		if (updateType == 1) ChatGeneralLogic.LoadPlayerNames(a.GetPlayerIds(), a.GetPlayerNames() );
		else if (updateType == 2) ChatGeneralLogic.AddPlayerName(a.GetPlayerIds()[0], a.GetPlayerNames()[0] );
		else if (updateType == 3) ChatGeneralLogic.RemovePlayerName(a.GetPlayerIds()[0]);
		
		return true;
	}

	public static  bool HandleChatMessage (ChatMessageReadPacket a)
	{
		// Sender and content are passed the same way for every type; only the message kind
		// differs.
		byte chatType = a.GetChatType();
		// Only chat type 0 is stored as a player message. All other types, including unknown ones,
		// are stored as item links.
		if (chatType == 0) ChatGeneralLogic.AddWorldMessage(ChatMsg.WorldPlayerKind, a.GetSenderId(), a.GetContent() );
		else if (chatType == 1) ChatGeneralLogic.AddWorldMessage(ChatMsg.ItemLinkKind, a.GetSenderId(), a.GetContent() );
		else ChatGeneralLogic.AddWorldMessage(ChatMsg.ItemLinkKind, a.GetSenderId(), a.GetContent() );
		
		return true;
	}

	public static  bool HandleAddAdPoints (AddAdPointsReadPacket a)
	{
		// Points and uuids are parallel arrays walked by the points length, so the uuid array must
		// be at least as long. GetPoints is called again on each pass. An empty points array
		// changes nothing.
		for(int i = 0; i < a.GetPoints().Length; ++i) 
		{
			AdPointsGeneralLogicV2.SetPendingPoints(a.GetPoints()[i]);
			AdPointsGeneralLogicV2.RemoveReceiptsByUuid(a.GetUuids()[i]);
		}

		return true;
	}

	/// <summary>
	/// The text list is stored through SetPackKeys, and no page is refreshed.
	/// </summary>
	public static  bool HandleQueryEggMachineTxt (QueryEggMachineTxtReadPacket a)
	{
		EquipmentGeneralLogic.SetPackKeys(a.GetTextList());
					
		return true;
	}

	/// <summary>
	/// Ids, states and progress go to AchievementGeneralLogic together in one call.
	/// </summary>
	public static  bool HandleSyncAchievement (SyncAchievementPacket a)
	{
		AchievementGeneralLogic.ApplyUpdates(a.GetIds(), a.GetStates(), a.GetProgress());
		
		return true;
	}

	public static  bool HandleBlackList (BlackListReadPacket a)
	{
		// The ban dialog fills #1 with the ban id, #2 with the reason and #3 with the end time.
		// Its callback logs out to the title screen unless the index loading screen is present.
		if(a.GetBanFlag() == 1)
		{
			// If a single-button dialog is already open, the ban flag is ignored, and no logout
			// callback is set up for this packet.
			if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
			{
				string dialogTitle = LocalizationGeneralLogicData.GetText(10293);
				string dialogContext = LocalizationGeneralLogicData.GetText(10294);
				Regex pattern;
				pattern = new Regex("#1");
				if (pattern.IsMatch(dialogContext))
					dialogContext = pattern.Replace(dialogContext, a.GetBanId()+"");
				pattern = new Regex("#2");
				if (pattern.IsMatch(dialogContext))
					dialogContext = pattern.Replace(dialogContext, a.GetReason());
				pattern = new Regex("#3");
				if (pattern.IsMatch(dialogContext))
					dialogContext = pattern.Replace(dialogContext, a.GetEndTime());
				
				// Named BlackListDialog but found again by tag on the next line, so the name plays
				// no part in the lookup.
				GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") ).name = "BlackListDialog";
				(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog)
					.Init(dialogTitle, dialogContext, new BoolCallback(RefreshGeneralLogicIfNotLoading));
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Used as the ban dialog callback, so it runs when the player confirms the dialog.
	/// </summary>
	public static bool RefreshGeneralLogicIfNotLoading()
	{
		if(null == GameObject.Find("IndexLoading")) GeneralLogicManagerV2.LogoutToTitle();
		return true;
	}

	/// <summary>
	/// Always throws. ProcessPacketQueue rethrows this exception instead of logging it.
	/// </summary>
	public static  bool HandleAppCheckSumError (AppCheckSumErrorPacket a)
	{
		throw new Exception(MoleExceptions.CHEATING_DATA_EXCEPTION);
	}
	
	public static  bool HandleRegistryClose (RegistryCloseReadPacket a)
	{				
		// Both texts are resolved before the dialog is created; the message id comes from the
		// packet.
		string dialogTitle = LocalizationGeneralLogicData.GetText(10340);
		string dialogContext = LocalizationGeneralLogicData.GetText(a.GetTextId());
		
		// A new dialog is created without checking for an existing one, and it is then looked up
		// by tag, so an already open dialog of the same tag can receive this init.
		GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") ).name = "RegistryCloseDialog";
		(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog)
			.Init(dialogTitle, dialogContext, new BoolCallback(LogoutOnRegistryClose));
		
		return true;
	}
	
	/// <summary>
	/// Callback of the registry-close dialog. It logs out as soon as the player confirms, without
	/// any further check.
	/// </summary>
	public static bool LogoutOnRegistryClose()
	{
		MonoNetworkManagerV2.GetInstance().Logout();
		return true;
	}

	public static  bool HandleLevelBegin (LevelBeginPacket a)
	{
		int levelID = a.GetLevelId();
		int hpRandomRate = a.GetHpRandomRate();
		int monsterCount = a.GetMonsterCount();
		byte[] monsterTypes = a.GetMonsterTypes();
		short[] monsterIDs = a.GetMonsterIds();
		byte[] bossPhase = a.GetBossPhases();
		int iBossSkin = a.GetBossSkin();
		int iMonstersSkin = a.GetMonstersSkin();
		int nSpecial = a.GetSpecial();
		byte nToolIndex = a.GetToolIndex();
		short[] arrCommunityKillBonus = a.GetCommunityKillBonus();
		EncounterData[] arrEncounterData = a.GetEncounters();
		// The map index selects the entry of MapFirstLevelIds that is subtracted below.
		int nMapIndex = MapGeneralLogicDataV2.GetMapIndex(levelID);
		// The level index is relative to the first level id of its map. For example, level id 1205
		// on a map whose first id is 1200 gives index 5. A level id below that first id gives a
		// negative index, which takes the missing-level branch.
		int nLevelIndex = levelID - MapGeneralLogicDataV2.MapFirstLevelIds[nMapIndex];
		// A click flag of 0 turns the click message on, and any other flag turns it off.
		bool sendClickMsg = a.GetClickFlag() == 0;
		
		// The negative check must come before the array access so that a negative index never
		// reaches LevelMetas.
		if(nLevelIndex < 0 || null == MapGeneralLogicDataV2.LevelMetas[nLevelIndex])
		{
			//levelID is not exist
			TheTalkingDataPlugin.ReportWarning(MoleExceptions.NULL_REFERENCE_WARNING + TheTalkingDataPlugin.Separator + "levelid:" + levelID);
			if(RequestStatusManager.IsPending(RequestStatusManager.LevelBeginRequest))
				RequestStatusManager.SetRefused(RequestStatusManager.LevelBeginRequest);
			return true;
		}
		else if(nLevelIndex == MapGeneralLogicDataV2.FailedLevelIndex)
		{
			//server return fail ret
			RequestStatusManager.SetIdle(RequestStatusManager.LevelBeginRequest);
			// Returning here skips StartLevel, and the status is set idle even when it was not
			// pending.
			return true;
		}
		
		// Only the answer to the fight button's request is marked done, which the main menu reads
		// to enter the level; the tutorial's own request, sent at the end of the manga, finds the
		// scenes already on their way.
		if(RequestStatusManager.IsPending(RequestStatusManager.LevelBeginRequest))
			RequestStatusManager.SetDone(RequestStatusManager.LevelBeginRequest);
		// The tool flag becomes a bool, and only index 1 gives true.
		LevelGeneralLogicV2.StartLevel(nLevelIndex, a.GetLevelMode(), monsterCount, monsterTypes, monsterIDs, bossPhase,
								hpRandomRate, iBossSkin, iMonstersSkin, nSpecial, nToolIndex == 1, arrCommunityKillBonus, arrEncounterData, sendClickMsg);
	
		return true;
	}

	public static  bool HandleLevelFinish (LevelFinishPacket a)
	{
		// This if has no braces, so it guards the whole following if/else. When the request is in
		// neither of the two checked states, the packet is ignored entirely.
		if(RequestStatusManager.IsPending(RequestStatusManager.LevelFinishRequest) || RequestStatusManager.IsIdle(RequestStatusManager.LevelFinishRequest))
		if( 0 == a.GetRetcode())
		{
			// The buff flag becomes 1 when true and 0 when false.
			LevelGeneralLogicV2.SetFirstSlotCount(a.GetBuffFlag() ? 1 : 0);
			LevelGeneralLogicV2.SetRoundCounter(a.GetContribution());
			
			// Each packet value goes to a setter with a different name, for example the world boss
			// point to SetDefenseCount and the inside-world coin to SetItemCount. These pairs are
			// matched only by their order in this block.
			LevelGeneralLogicV2.SetDefenseCount(a.GetWorldBossPoint());
			LevelGeneralLogicV2.SetHealCount(a.GetInsideWorldPoint());

			LevelGeneralLogicV2.SetSkillCount(a.GetInsideWorldEvaluation());
			LevelGeneralLogicV2.SetItemCount(a.GetInsideWorldCoin());

			LevelGeneralLogicV2.SetPlayerOrder(a.GetInsideWorldDropTypes());
			LevelGeneralLogicV2.SetAllyOrder(a.GetInsideWorldDropID());
			LevelGeneralLogicV2.SetEnemyOrder(a.GetInsideWorldDropLevel());
			
			LevelGeneralLogicV2.SetReserveOrder(a.GetInsideWorldDropStars());
			
			RequestStatusManager.SetDone(RequestStatusManager.LevelFinishRequest);
		}
		else
		{
			RequestStatusManager.SetRefused(RequestStatusManager.LevelFinishRequest);
		}
		
		return true;
	}

	public static  bool HandleSyncStageBonus (SyncStageBonusReadPacket a)
	{
		int count = a.GetCount();
		// The loop has no braces, so only the setter call repeats. Stage ids and states are read
		// by index up to the count.
		for(int i = 0; i < count; i++)
		StageBonusGeneralLogic.SetStageState(a.GetStageId(i), a.GetState(i));
		
		return true;
	}

	public static  bool HandleSyncUsedInviteCode (SyncUsedInviteCodeReadPacket a)
	{
		// The used invite count is stored through SetPendingCount.
		FriendGeneralLogicV2.SetPendingCount(a.GetUsedCount());
		
		return true;
	}

	public static  bool HandleSyncLevelData (SyncLevelDataPacket a)
	{
		// The flag and all five arrays go to MapGeneralLogicV2 in one call.
		MapGeneralLogicV2.ApplySyncFlags(a.GetFlag(), a.GetLevelIds(), a.GetBossIndicators(), a.GetSpeeds(), a.GetProceedPercents(), a.GetEventIds());
		return true;
	}

	public static  bool HandleSyncHandbook (SyncHandbookPacket a)
	{
		// IsReady is set before the acquired ids are stored, and the equipment page refreshes only
		// when it is open.
		EquipmentGeneralLogic.IsReady = true;
		EquipmentGeneralLogic.SetAcquiredIds(a.GetAcquiredIds() );
		
		if(GameObject.FindWithTag("EquipmentBoxPageManager") != null)
			(GameObject.FindWithTag("EquipmentBoxPageManager").GetComponent(typeof(MonoEquipmentBoxPageManager)) as MonoEquipmentBoxPageManager).Refresh();
		
		return true;
	}

	public static  bool HandleSyncPhoneNum (SyncPhoneNumReadPacket a)
	{
		
		// As in the level-finish handler, the outer if guards the inner if/else, but the log line
		// below runs in every case.
		if( RequestStatusManager.IsPending(RequestStatusManager.SyncPhoneNumRequest) )
		if(a.GetResult() == 1)
		{
			RequestStatusManager.SetDone(RequestStatusManager.SyncPhoneNumRequest);
			// The number is stored as text, through string concatenation.
			AccountGeneralLogic.SetPhoneNum(a.GetPhoneNum() + "");
		}
		else
		{
			RequestStatusManager.SetRefused(RequestStatusManager.SyncPhoneNumRequest);
			RequestStatusManager.SetValue(RequestStatusManager.SyncPhoneNumRequest, a.GetResult() );
		}
		SuperDebug.Log(1, "OnSyncPhoneNum retcode="+a.GetResult());
	
		return true;
	}

	public static  bool HandleCreateCommunity (CreateCommunityReadPacket a)
	{
		// On success, the setup page is closed and the top button manager is created only if it is
		// missing.
		if (a.GetResult() == CreateCommunityReadPacket.ResultSuccess)
		{
			// FindWithTag matches the exact tag string, so this spelling has to equal the tag on
			// the setup page object. The same string is used at every lookup of that page in this
			// class.
			if (null != GameObject.FindWithTag("SetupCommunityPageManger") )
			{
				(GameObject.FindWithTag("SetupCommunityPageManger").GetComponent(typeof(MonoSetupCommunityPageManger)) as MonoSetupCommunityPageManger).Destroy();
				
				if(null == GameObject.Find("FriendTopBtnManager"))
					(GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/Friend/FriendTopBtnManager")) as GameObject).name = "FriendTopBtnManager";
			}
			
			// The event is reported on every success, whether or not the setup page was open.
			TheTalkingDataPlugin.ReportEvent("Community", "UserID:" + PlayerGeneralLogicV2.GetUserId() + " Create Community Success.");
		}
		else if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
		{
			GameObject errorDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			errorDialog.name = "FailDialog";
			
			// For example, ResultFull shows CommunityJoinFullTextId under FailTitleTextId with
			// OkButtonTextId. ResultUnknown and any code that no branch names both give
			// UnknownErrorTextId. The other community handlers below follow the same layout.
			int errorMsgID = 0;
			int result = a.GetResult();
			if (result == CreateCommunityReadPacket.ResultNotExist)
				errorMsgID = CommunityFailTextId;
			else if (result == CreateCommunityReadPacket.ResultAlreadyMember)
				errorMsgID = CommunityCreateFailTextId;
			else if (result == CreateCommunityReadPacket.ResultJoinFailed)
				errorMsgID = CommunityJoinFailTextId;
			else if (result == CreateCommunityReadPacket.ResultFull)
				errorMsgID = CommunityJoinFullTextId;
			else if (result == CreateCommunityReadPacket.ResultLimit)
				errorMsgID = CommunityLimitTextId;
			else if (result == CreateCommunityReadPacket.ResultInvalidName)
				errorMsgID = SetupCommunityFailTextId;
			else if (result == CreateCommunityReadPacket.ResultCountLimit)
				errorMsgID = SetupCommunityLimitTextId;
			else if (result == CreateCommunityReadPacket.ResultUnknown)
				errorMsgID = UnknownErrorTextId;
			else
				errorMsgID = UnknownErrorTextId;
			
			(errorDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(FailTitleTextId, errorMsgID, OkButtonTextId, null);
		}
		return true;
	}

	public static  bool HandleJoinCommunity (JoinCommunityReadPacket a)
	{
		// The two success results always create a new dialog. The error dialog appears only when
		// no single-button dialog is open.
		if (a.GetResult() == JoinCommunityReadPacket.ResultRequestSent)
		{
			SuperDebug.Log(15, "OnJoinCommunity: send success");
			GameObject successSendDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			successSendDialog.name = "successSendDialog";
			(successSendDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(SuccessTitleTextId, JoinSuccessSentTextId, OkButtonTextId, null);
		}
		else if (a.GetResult() == JoinCommunityReadPacket.ResultJoined)
		{
			SuperDebug.Log(15, "OnJoinCommunity: join success");
			
			GameObject successDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			// Only the joined result attaches a callback; OpenCommunityTabAfterJoin runs when the
			// player confirms.
			successDialog.name = "SuccessDialog";
			(successDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(SuccessTitleTextId, JoinSuccessTextId, OkButtonTextId, new ButtonCallback(OpenCommunityTabAfterJoin));
			
			TheTalkingDataPlugin.ReportEvent("Community", "UserID:" + PlayerGeneralLogicV2.GetUserId() + " Join Community Success.");
		}
		else if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
		{
			GameObject errorDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			errorDialog.name = "FailDialog";
			
			int errorMsgID = 0;
			int result = a.GetResult();
			if (result == JoinCommunityReadPacket.ResultNotExist)
				errorMsgID = CommunityFailTextId;
			else if (result == JoinCommunityReadPacket.ResultClosed)
				errorMsgID = JoinCommunityClosedTextId;
			else if (result == JoinCommunityReadPacket.ResultNoPermission)
				errorMsgID = NoPermissionTextId;
			else if (result == JoinCommunityReadPacket.ResultBanned)
				errorMsgID = JoinCommunityBannedTextId;
			else if (result == JoinCommunityReadPacket.ResultPending)
				errorMsgID = JoinCommunityPendingTextId;
			else if (result == JoinCommunityReadPacket.ResultLevelTooLow)
				errorMsgID = JoinCommunityLevelTextId;
			else if (result == JoinCommunityReadPacket.ResultAgeLimit)
				errorMsgID = JoinCommunityAgeTextId;
			else if (result == JoinCommunityReadPacket.ResultRejected)
				errorMsgID = JoinCommunityRejectedTextId;
			else if (result == JoinCommunityReadPacket.ResultUnknown)
				errorMsgID = UnknownErrorTextId;
			else
				errorMsgID = UnknownErrorTextId;
			
			(errorDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(FailTitleTextId, errorMsgID, OkButtonTextId, null);
		}
		
		return true;
	}

	public static  bool HandleSearchCommunity (SearchCommunityReadPacket a)
	{
		if (a.GetResult() == SearchCommunityReadPacket.ResultSuccess)
		{
			CommunityItem item = a.GetCommunity();
			SuperDebug.Log(15, "OnSearchCommunity: community_id=" + item.GetId());
			
			// A search result for the player's own community refreshes the stored data instead of
			// opening the detail dialog.
			if (item.GetId() == CommunityGeneralLogic.GetMyCommunityId())
			{
				// member uses search community button, update
				CommunityGeneralLogic.SetMyCommunity(item);
				
				// The check uses the tag, but the refresh finds the page by name, so this branch
				// needs an object that has both the tag and the exact name MyCommunityPageManager.
				if(null != GameObject.FindWithTag("MyCommunityPageManager"))
					(GameObject.Find("MyCommunityPageManager").GetComponent(typeof(MonoMyCommunityPageManager)) as MonoMyCommunityPageManager).Refresh();
				
				if (null != GameObject.Find("CommunityRankBoxPageManager"))
					(GameObject.Find("CommunityRankBoxPageManager").GetComponent(typeof(MonoCommunityRankBoxPageManager)) as MonoCommunityRankBoxPageManager).Refresh(CommunityGeneralLogic.RankTypeMyCommunity);
			}
			else if(null == GameObject.FindWithTag("ViewCommunityDetailDialog"))
			{
				(GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/Community/ViewCommunityDetailDialog")) as GameObject).name = "ViewCommunityDetailDialog";
				(GameObject.FindWithTag("ViewCommunityDetailDialog").GetComponent(typeof(MonoViewCommunityDetailDialog)) as MonoViewCommunityDetailDialog).Init(item, MonoViewCommunityDetailDialog.FROM_SEARCH_JOIN_COMMUNITY);
			}
		}
		else if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
		{
			GameObject errorDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			errorDialog.name = "FailDialog";
			
			int errorMsgID = 0;
			int result = a.GetResult();
			if (result == SearchCommunityReadPacket.ResultNotExist)
				errorMsgID = CommunityFailTextId;
			else if (result == SearchCommunityReadPacket.ResultNoPermission)
				errorMsgID = NoPermissionTextId;
			else if (result == SearchCommunityReadPacket.ResultUnknown)
				errorMsgID = UnknownErrorTextId;
			else
				errorMsgID = UnknownErrorTextId;
			
			(errorDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(FailTitleTextId, errorMsgID, OkButtonTextId, null);
		}
	
		return true;
	}

	public static  bool HandleSyncCommunityId (SyncCommunityIDPacket a)
	{
		SuperDebug.Log(15, "OnSyncCommunityID: community_id=" + a.GetCommunityId() );
		
		CommunityItem community = a.GetCommunity();
		// Both flags must be computed before SetMyCommunity, because they compare the id stored
		// before this sync with the incoming id. For example, stored id 12 and incoming id 0 set
		// both flags.
		bool isQuitCommunity = (0 != CommunityGeneralLogic.GetMyCommunityId()) && (0 == community.GetId());//whether the player had a community before and has none now
		bool isCommunityIdChanged = (CommunityGeneralLogic.GetMyCommunityId() != community.GetId());//whether the community ids before and after sync are different
		
		CommunityItem myCommunity = CommunityGeneralLogic.GetMyCommunity();
		
		//1. the player has no community after syncing 
		if(community.GetId() == 0)
		{
			// A community id of 0 means the player has no community, so the stored community is
			// cleared.
			myCommunity = null;
		}
		//2. the player joined in a community after syncing
		else
		{
			// first update
			if(myCommunity == null)
			{
				myCommunity = community;
			}
			else
			{
				// The existing object is updated in place rather than replaced, so references held
				// elsewhere stay valid.
				myCommunity.CopyFrom(community, (a.GetOpenLightAwardCount() > 0));
			}
			
			if( WeakGuideGeneralLogic.IsGuidePending(WeakGuideGeneralLogic.CommunityGuide) )
				WeakGuideGeneralLogic.CompleteGuide(WeakGuideGeneralLogic.CommunityGuide);
		}
		
		CommunityGeneralLogic.SetMyCommunity(myCommunity);
		
		if (isQuitCommunity)
		{
			// The menu switches to tab 3 only when one of the community pages is open, so a player
			// outside those pages is not moved.
			if (   null != GameObject.FindWithTag("MyCommunityPageManager")
				|| null != GameObject.FindWithTag("SetupCommunityPageManger")
				|| null != GameObject.FindWithTag("CommunityRankBoxPageMenuBar")
				|| null != GameObject.FindWithTag("BadgeBoxPageManager") )
			{
				if (null != GameObject.FindWithTag("MainMenuTab"))
					(GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)) as MonoMainMenuTab).ChangeActiveTab(3);
			}
		}
		
		// This is evaluated after SetMyCommunity, so the id check sees the synced value. The
		// pending flag is cleared afterwards whether or not a join was sent, so it triggers at
		// most one rejoin.
		bool isRejoinChat = CommunityGeneralLogic.PendingChatRejoin
			&& CommunityGeneralLogic.GetMyCommunityId() == 0
			&& ChatGeneralLogic.GetCurrentChannel() == ChatGeneralLogic.CommunityChannel;
		// For example, stored id 12 with incoming id 0 sends a join request even when the pending
		// flag is false, because the id changed. With an unchanged id, a join goes out only when
		// the flag is set, the id is 0 and the current channel is the community channel.
		if (isCommunityIdChanged || isRejoinChat)
			RequestStatusManager.SendJoinCommunityChatRoom();
		CommunityGeneralLogic.PendingChatRejoin = false;
		
		return true;
	}

	/// <summary>
	/// A successful quit creates its dialog even while another single-button dialog is open. Its
	/// callback opens the community tab only if a community page is still open when the player
	/// confirms.
	/// </summary>
	public static  bool HandleQuitCommunity (QuitCommunityReadPacket a)
	{
		if (a.GetResult() == QuitCommunityReadPacket.ResultSuccess)
		{
			SuperDebug.Log(15, "OnQuitCommunity");
		
			GameObject successDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			successDialog.name = "SuccessDialog";
			(successDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(SuccessTitleTextId, QuitSuccessTextId, OkButtonTextId, new ButtonCallback(OpenCommunityTabAfterQuit));
		}
		else if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
		{
			GameObject errorDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			errorDialog.name = "FailDialog";
			
			int errorMsgID = 0;
			int result = a.GetResult();
			if (result == QuitCommunityReadPacket.ResultNoPermission)
				errorMsgID = NoPermissionTextId;
			else if (result == QuitCommunityReadPacket.ResultNotMember)
				errorMsgID = QuitFailTextId;
			else if (result == QuitCommunityReadPacket.ResultUnknown)
				errorMsgID = UnknownErrorTextId;
			else
				errorMsgID = UnknownErrorTextId;
			
			(errorDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(FailTitleTextId, errorMsgID, OkButtonTextId, null);
		}
		
		return true;
	}

	public static  bool HandleFireCommunity (FireCommunityReadPacket a)
	{
		SuperDebug.Log(15, "OnFireCommunity ret="+a.GetResult() );
		
		if (a.GetResult() == FireCommunityReadPacket.ResultSuccess)
		{
			SuperDebug.Log(15, "OnFireCommunity success");
			
			// On success, the own community is searched again so that the member list is
			// refreshed.
			SearchCommunityWritePacket reqSearchCommunityPack = new SearchCommunityWritePacket(CommunityGeneralLogic.GetMyCommunityId(), SearchCommunityWritePacket.SearchById);
			MonoNetworkManagerV2.GetInstance().SendPack(reqSearchCommunityPack);
		}
		else if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
		{
			GameObject errorDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			errorDialog.name = "FailDialog";
			
			int errorMsgID = 0;
			// This variable holds the button text. A confirm result replaces it with a different
			// text id.
			int errorTitleID = OkButtonTextId;
			int result = a.GetResult();
			// For example, ResultNeedConfirm shows FireCommunityConfirmTextId with the replaced
			// second text, while every other error keeps OkButtonTextId.
			if (result == FireCommunityReadPacket.ResultNoPermission)
				errorMsgID = NoPermissionTextId;
			else if (result == FireCommunityReadPacket.ResultIsOwner)
				errorMsgID = FireCommunityFailTextId;
			else if (result == FireCommunityReadPacket.ResultNotLeader)
				errorMsgID = FireCommunityNotLeaderTextId;
			else if (result == FireCommunityReadPacket.ResultNeedConfirm)
			{
				errorMsgID = FireCommunityConfirmTextId;
				errorTitleID = CommonMenuUIData.TextId10674;
			}
			else if (result == FireCommunityReadPacket.ResultUnknown)
				errorMsgID = UnknownErrorTextId;
			else
				errorMsgID = UnknownErrorTextId;
			
			(errorDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(FailTitleTextId, errorMsgID, errorTitleID, null);
		}
		
		return true;
	}

	/// <summary>
	/// Same layout as the quit handler: success always opens a new dialog, and errors open one only
	/// when no single-button dialog is open.
	/// </summary>
	public static  bool HandleDismissCommunity (DismissCommunityReadPacket a)
	{
		if (a.GetResult() == DismissCommunityReadPacket.ResultSuccess)
		{
			SuperDebug.Log(15, "OnDismissCommunity");
			
			GameObject successDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			successDialog.name = "SuccessDialog";
			(successDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(SuccessTitleTextId, DismissSuccessTextId, OkButtonTextId, new ButtonCallback(OpenCommunityTabAfterDismiss));
		}
		else if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
		{
			GameObject errorDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			errorDialog.name = "FailDialog";
			
			int errorMsgID = 0;
			int result = a.GetResult();
			if (result == DismissCommunityReadPacket.ResultNoPermission)
				errorMsgID = NoPermissionTextId;
			else if (result == DismissCommunityReadPacket.ResultFailed)
				errorMsgID = DismissFailTextId;
			else if (result == DismissCommunityReadPacket.ResultNotAllowed)
				errorMsgID = DismissNotAllowedTextId;
			else if (result == DismissCommunityReadPacket.ResultUnknown)
				errorMsgID = UnknownErrorTextId;
			else
				errorMsgID = UnknownErrorTextId;
			
			(errorDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(FailTitleTextId, errorMsgID, OkButtonTextId, null);
		}
		
		return true;
	}

	public static  bool HandleSetElder (SetElderReadPacket a)
	{
		SuperDebug.Log(15, "OnSetElder ret="+a.GetResult() );
		
		if (a.GetResult() == SetElderReadPacket.ResultSuccess)
		{
			SuperDebug.Log(15, "OnSetElder success");
			// Success shows no dialog. The own community is requested again by id, and the answer
			// takes the own-community branch of HandleSearchCommunity, which stores it and
			// refreshes the open pages.
			SearchCommunityWritePacket reqSearchCommunityPack = new SearchCommunityWritePacket(CommunityGeneralLogic.GetMyCommunityId(), SearchCommunityWritePacket.SearchById);
			bool isSend = MonoNetworkManagerV2.GetInstance().SendPack(reqSearchCommunityPack);
		}
		else if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
		{
			GameObject errorDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			errorDialog.name = "FailDialog";
			
			int errorMsgID = 0;
			int result = a.GetResult();
			if (result == SetElderReadPacket.ResultNoPermission)
				errorMsgID = NoPermissionTextId;
			else if (result == SetElderReadPacket.ResultNotMember)
				errorMsgID = SetElderNotMemberTextId;
			else if (result == SetElderReadPacket.ResultAlreadyElder)
				errorMsgID = SetElderAlreadyTextId;
			else if (result == SetElderReadPacket.ResultIsOwner)
				errorMsgID = FireCommunityFailTextId;
			else if (result == SetElderReadPacket.ResultFull)
				errorMsgID = SetElderFullTextId;
			else if (result == SetElderReadPacket.ResultLimit)
				errorMsgID = SetElderLimitTextId;
			else if (result == SetElderReadPacket.ResultUnknown)
				errorMsgID = UnknownErrorTextId;
			else
				errorMsgID = UnknownErrorTextId;
			
			(errorDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(FailTitleTextId, errorMsgID, OkButtonTextId, null);
		}
	
		return true;
	}

	/// <summary>
	/// Unlike set-elder, the refresh search waits for the success dialog's callback,
	/// SendCommunitySearchRequest, so it goes out only when the player confirms.
	/// </summary>
	public static  bool HandleSetLeader (SetLeaderReadPacket a)
	{
		SuperDebug.Log(15, "OnSetLeader ret="+a.GetResult() );
		
		if (a.GetResult() == SetLeaderReadPacket.ResultSuccess)
		{
			SuperDebug.Log(15, "OnSetLeader success");
			
			GameObject successDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			successDialog.name = "SuccessDialog";
			(successDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(SuccessTitleTextId, SetLeaderSuccessTextId, OkButtonTextId, new ButtonCallback(SendCommunitySearchRequest));
		}
		else if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
		{
			GameObject errorDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			errorDialog.name = "FailDialog";
			
			int errorMsgID = 0;
			int result = a.GetResult();
			if (result == SetLeaderReadPacket.ResultNoPermission)
				errorMsgID = NoPermissionTextId;
			else if (result == SetLeaderReadPacket.ResultFailed)
				errorMsgID = SetLeaderFailTextId;
			else if (result == SetLeaderReadPacket.ResultNotMember)
				errorMsgID = SetLeaderNotMemberTextId;
			else if (result == SetLeaderReadPacket.ResultIsOwner)
				errorMsgID = FireCommunityFailTextId;
			else if (result == SetLeaderReadPacket.ResultHasLeader)
				errorMsgID = SetLeaderHasLeaderTextId;
			else if (result == SetLeaderReadPacket.ResultUnknown)
				errorMsgID = UnknownErrorTextId;
			else
				errorMsgID = UnknownErrorTextId;
			
			(errorDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(FailTitleTextId, errorMsgID, OkButtonTextId, null);
		}
	
		return true;
	}

	/// <summary>
	/// On success, the suggested list is stored and the join page is refreshed when it is open. The
	/// result is compared as a byte in both branches.
	/// </summary>
	public static  bool HandleCommunitySuggest (CommunitySuggestReadPacket a)
	{
		if(a.GetResult() == CommunitySuggestReadPacket.ResultSuccess)
		{
			SuperDebug.Log(15, "OnGetCommunitySuggest");
			// search click update
			CommunityGeneralLogic.SetSuggestedCommunities(a.GetCommunities());
			
			if(null != GameObject.FindWithTag("JoinCommunityBoxPageManager"))
				(GameObject.FindWithTag("JoinCommunityBoxPageManager").GetComponent(typeof(MonoJoinCommunityBoxPageManager)) as MonoJoinCommunityBoxPageManager).Refresh();
		}
		else if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
		{
			GameObject errorDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			errorDialog.name = "FailDialog";
			
			int errorMsgID = 0;
			byte result = a.GetResult();
			if (result == CommunitySuggestReadPacket.ResultNotExist)
				errorMsgID = CommunityFailTextId;
			else if (result == CommunitySuggestReadPacket.ResultUnknown)
				errorMsgID = UnknownErrorTextId;
			else
				errorMsgID = UnknownErrorTextId;
			
			(errorDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(FailTitleTextId, errorMsgID, OkButtonTextId, null);
		}
	
		return true;
	}

	public static  bool HandleSetupCommunity (SetupCommunityReadPacket a)
	{
		SuperDebug.Log(15, "OnSetupCommunity ret="+a.GetResult() );
		
		if (a.GetResult() == SetupCommunityReadPacket.ResultSuccess)
		{
			SuperDebug.Log(15, "OnSetupCommunity");
			// member uses setup community button, update
			int communityID = CommunityGeneralLogic.GetMyCommunityId();
			// The search goes out before the notice check, so it is sent even when an open dialog
			// means the notice is skipped.
			SearchCommunityWritePacket reqSearchCommunityPack = new SearchCommunityWritePacket(communityID, SearchCommunityWritePacket.SearchById);
			MonoNetworkManagerV2.GetInstance().SendPack(reqSearchCommunityPack);
			
			//notice
			if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
			{
				GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") ).name = "GeneralSingleButtonDialog";
				(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(SetupCommunityNoticeTitleTextId, SetupCommunityNoticeTextId, new ButtonCallback(BackSetupCommunityPage));
			}
		}
		else if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
		{
			GameObject errorDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			errorDialog.name = "FailDialog";
			
			int errorMsgID = 0;
			int result = a.GetResult();
			if (result == SetupCommunityReadPacket.ResultNoPermission)
				errorMsgID = NoPermissionTextId;
			else if (result == SetupCommunityReadPacket.ResultNameForbidden)
				errorMsgID = SetupCommunityNameTextId;
			else if (result == SetupCommunityReadPacket.ResultNameOccupied)
				errorMsgID = SetupCommunityOccupiedTextId;
			else if (result == SetupCommunityReadPacket.ResultFailed)
				errorMsgID = SetupCommunityFailTextId;
			else if (result == SetupCommunityReadPacket.ResultLimit)
				errorMsgID = SetupCommunityLimitTextId;
			else if (result == SetupCommunityReadPacket.ResultUnknown)
				errorMsgID = UnknownErrorTextId;
			else
				errorMsgID = UnknownErrorTextId;
			
			(errorDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(FailTitleTextId, errorMsgID, OkButtonTextId, null);
		}
	
		return true;
	}

	public static  bool HandleGetCommunityAward (GetCommunityAwardReadPacket a)
	{
		SuperDebug.Log(15, "OnGetCommunityAward ret="+a.GetResult() );
		
		if (a.GetResult() == GetCommunityAwardReadPacket.ResultSuccess)
		{
			SuperDebug.Log(15, "OnGetCommunityAward success");
			
			GameObject successDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			successDialog.name = "SuccessDialog";
			
			String msgTitle = LocalizationGeneralLogicData.GetText(SuccessTitleTextId);
			String msgContent = LocalizationGeneralLogicData.GetText(GetAwardSuccessTextId);
			
			// For example, if the text contains #1 and the stamina is 20, every #1 becomes 20.
			Regex pattern = new Regex("#1");
			if (pattern.IsMatch(msgContent))
			msgContent = pattern.Replace(msgContent, ""+ a.GetStamina() );
				
			// The stamina animation starts before the dialog is initialised. The dialog's callback
			// later sends the community search.
			if(null!= GameObject.FindWithTag("PlayerProps") )
				(GameObject.FindWithTag("PlayerProps").GetComponent(typeof(MonoPlayerProps)) as MonoPlayerProps).PlayStaminaCharge(a.GetStamina());
			
			(successDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(msgTitle, msgContent, new ButtonCallback(SendCommunitySearchAfterAward));
		}
		else if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
		{
			GameObject errorDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			errorDialog.name = "FailDialog";
			
			int errorMsgID = 0;
			int result = a.GetResult();
			if (result == GetCommunityAwardReadPacket.ResultNoPermission)
				errorMsgID = NoPermissionTextId;
			else if (result == GetCommunityAwardReadPacket.ResultAlreadyGot)
				errorMsgID = GetAwardFailTextId;
			else if (result == GetCommunityAwardReadPacket.ResultUnknown)
				errorMsgID = UnknownErrorTextId;
			else
				errorMsgID = UnknownErrorTextId;
			
			(errorDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(FailTitleTextId, errorMsgID, OkButtonTextId, null);
		}
	
		return true;
	}

	public static  bool HandleGetCommunityRankList (GetCommunityRankListReadPacket a)
	{
		if (a.GetResult() == GetCommunityRankListReadPacket.ResultSuccess)
		{
			SuperDebug.Log(15, "OnGetCommunityRankList");
			
			int rankType = a.GetRankType();
			// Rank types other than level and weekly store nothing, but they still refresh the
			// open rank page with that type.
			if (rankType == CommunityGeneralLogic.RankTypeLevel)
			{
				CommunityGeneralLogic.SetLevelRankList(a.GetRankList() );
			}
			else if (rankType == CommunityGeneralLogic.RankTypeWeekly)
			{
				CommunityGeneralLogic.SetWeeklyRankList(a.GetRankList());
			}
			
			if (null != GameObject.FindWithTag("CommunityRankBoxPageManager"))
				(GameObject.FindWithTag("CommunityRankBoxPageManager").GetComponent(typeof(MonoCommunityRankBoxPageManager)) as MonoCommunityRankBoxPageManager).Refresh(rankType);
		}
		else if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
		{
			GameObject errorDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			errorDialog.name = "FailDialog";
			
			int errorMsgID = 0;
			byte result = a.GetResult();
			if (result == GetCommunityRankListReadPacket.ResultNoPermission)
				errorMsgID = CommunityRankFailTextId;
			else if (result == GetCommunityRankListReadPacket.ResultUnavailable)
				errorMsgID = CommunityRankUnavailableTextId;
			else if (result == GetCommunityRankListReadPacket.ResultUnknown)
				errorMsgID = UnknownErrorTextId;
			else
				errorMsgID = UnknownErrorTextId;
			
			(errorDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(FailTitleTextId, errorMsgID, OkButtonTextId, null);
		}
	
		return true;
	}

	/// <summary>
	/// Mirrors HandleJoinChatRoom, except that here result 0 is the success case and results above
	/// 2 change nothing.
	/// </summary>
	public static  bool HandleJoinCommunityChatRoom (JoinCommunityChatRoomReadPacket a)
	{
		if ( RequestStatusManager.IsPending(RequestStatusManager.JoinCommunityChatRoomRequest) || RequestStatusManager.IsIdle(RequestStatusManager.JoinCommunityChatRoomRequest) )
		{
			byte result = a.GetResult();
			if ( 0 == result)
			{
				RequestStatusManager.SetDone(RequestStatusManager.JoinCommunityChatRoomRequest);
				RequestStatusManager.SetValue(RequestStatusManager.JoinCommunityChatRoomRequest, ChatGeneralLogic.ExtraChannelFive);
				ChatGeneralLogic.ReloadCommunityNames();
			}
			else if ( 1 == result)
			{
				RequestStatusManager.SetRefused(RequestStatusManager.JoinCommunityChatRoomRequest);
				RequestStatusManager.SetValue(RequestStatusManager.JoinCommunityChatRoomRequest, ChatGeneralLogic.ExtraChannelSix);
				ChatGeneralLogic.ResetCommunity();
			}
			else if ( 2 == result)
			{
				RequestStatusManager.SetRefused(RequestStatusManager.JoinCommunityChatRoomRequest);
				RequestStatusManager.SetValue(RequestStatusManager.JoinCommunityChatRoomRequest, ChatGeneralLogic.ExtraChannelThree);
			}
		}
		
		return true;
	}

	public static  bool HandleSyncCommunityChatRoomState (SyncCommunityChatRoomStatePacket a)
	{
		// Same update codes as the world chat state handler, applied to the community name list.
		// Updates 2 and 3 read the first entry of each array.
		byte updateType = a.GetUpdateType();
		if (updateType == 1) ChatGeneralLogic.LoadCommunityNames(a.GetPlayerIds(), a.GetPlayerNames() );
		else if (updateType == 2) ChatGeneralLogic.AddCommunityName(a.GetPlayerIds()[0], a.GetPlayerNames()[0] );
		else if (updateType == 3) ChatGeneralLogic.RemoveCommunityName(a.GetPlayerIds()[0]);
		
		return true;
	}

	public static  bool HandleCommunityChatMessage (CommunityChatMessageReadPacket a)
	{
		// Same type rule as HandleChatMessage: only type 0 is a player message, here stored with
		// the community kind.
		byte chatType = a.GetChatType();
		if (chatType == 0) ChatGeneralLogic.AddCommunityMessage(ChatMsg.CommunityPlayerKind, a.GetSenderId(), a.GetContent() );
		else if (chatType == 1) ChatGeneralLogic.AddCommunityMessage(ChatMsg.ItemLinkKind, a.GetSenderId(), a.GetContent() );
		else ChatGeneralLogic.AddCommunityMessage(ChatMsg.ItemLinkKind, a.GetSenderId(), a.GetContent() );
		
		return true;
	}

	public static  bool HandleReactCommunityJoin (ReactCommunityJoinReadPacket a)
	{
		SuperDebug.Log(15, "OnReactCommunityJoin ret="+a.GetResult() );
		
		// A rejected result takes the success path but shows nothing. Only an accepted result
		// shows a dialog.
		if (a.GetResult() == ReactCommunityJoinReadPacket.ResultAccepted || a.GetResult() == ReactCommunityJoinReadPacket.ResultRejected)
		{
			if (a.GetResult() == ReactCommunityJoinReadPacket.ResultAccepted)
			{
				SuperDebug.Log(15, "OnReactCommunityJoin accept success");
				GameObject successDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
				successDialog.name = "SuccessDialog";
				
				Boo.Lang.ICallable onOkClick = null;
				// These nested ifs attach the back action only when no notifications are left and
				// the notification page is open.
				if(FriendGeneralLogicV2.GetAllNotifications().Count == 0)
				if (null != GameObject.FindWithTag("NotificationBoxPageManager"))
					onOkClick = new ButtonCallback((GameObject.FindWithTag("NotificationBoxPageManager").GetComponent(typeof(MonoNotificationBoxPageManager)) as MonoNotificationBoxPageManager).BackCallBack);
					
				(successDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(SuccessTitleTextId, ReactJoinSuccessTextId, OkButtonTextId, onOkClick);
				
				TheTalkingDataPlugin.ReportEvent("Community", "UserID:" + PlayerGeneralLogicV2.GetUserId() + " React Community Join Success.");
			}
		}
		else if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
		{
			GameObject errorDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			errorDialog.name = "FailDialog";
			
			int errorMsgID = 0;
			int result = a.GetResult();
			if (result == ReactCommunityJoinReadPacket.ResultFull)
				errorMsgID = ReactJoinFullTextId;
			else if (result == ReactCommunityJoinReadPacket.ResultClosed)
				errorMsgID = ReactJoinClosedTextId;
			else if (result == ReactCommunityJoinReadPacket.ResultFailed)
				errorMsgID = ReactJoinFailTextId;
			else if (result == ReactCommunityJoinReadPacket.ResultBanned)
				errorMsgID = ReactJoinBannedTextId;
			else if (result == ReactCommunityJoinReadPacket.ResultUnknown)
				errorMsgID = UnknownErrorTextId;
			else
				errorMsgID = UnknownErrorTextId;
			
			(errorDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(FailTitleTextId, errorMsgID, OkButtonTextId, null);
		}
	
		return true;
	}

	/// <summary>
	/// The return to the server happens first, for every packet. The hint dialog is skipped when a
	/// single-button dialog is already open.
	/// </summary>
	public static  bool HandleReLogin (ReLoginPacket a)
	{
	GeneralLogicManagerV2.ReturnToServer(ServerGeneralLogic.GetCurrentServerId());
	
	// The login button is shown only on the index loading screen and only for non-third-party
	// channels.
	if(null != GameObject.Find("IndexLoading")) if(!TheBaseAccountManager.GetInstance().IsThirdPartyChannel())(GameObject.Find("IndexLoading").GetComponent(typeof(MonoTheIndex)) as MonoTheIndex).ShowLoginButton();
			
	if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
	{
		GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog")).name = "ReLoginHintDialog";
		
		(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog)
			.Init(ReLoginTitleTextId, ReLoginMessageTextId, null);
	}
	
		// This returns false, unlike most handlers. The dispatcher ignores the return value, so
		// this has no effect there.
		return false;
	}

	public static  bool HandleGetBadgeList (GetBadgeListReadPacket a)
	{
		if ( a.GetResult() == GetBadgeListReadPacket.ResultSuccess )
		{
			List<BadgeItem> badgeList = a.GetBadges();
			// The loop has no braces, so it covers the single if statement. The first matching
			// badge updates the level and stops the loop. GetMyCommunity must be non-null when a
			// match is found.
			for ( int i=0; i<badgeList.Count; ++i )
			if ( badgeList[i].GetBadgeId() == CommunityGeneralLogic.GetMyBadgeId() )
			{
				CommunityGeneralLogic.GetMyCommunity().SetBadgeLevel( badgeList[i].GetLevel() );
				break;
			}
			
			CommunityGeneralLogic.SetBadges(badgeList);
			// The badge levels are stored through the same setter that the community level ranking
			// uses.
			CommunityGeneralLogic.SetLevelRankList(a.GetBadgeLevels());
			
			
			// Only the first open page in this order is refreshed.
			if ( null != GameObject.FindWithTag("SetupCommunityPageManger") )
				(GameObject.FindWithTag("SetupCommunityPageManger").GetComponent(typeof(MonoSetupCommunityPageManger)) as MonoSetupCommunityPageManger).ShowBadgeBoxPage();
			else if ( null != GameObject.FindWithTag("BadgeBoxPageManager") )
				(GameObject.FindWithTag("BadgeBoxPageManager").GetComponent(typeof(MonoBadgeBoxPageManager)) as MonoBadgeBoxPageManager).ReloadDisplay();
			else if ( null!= GameObject.FindWithTag("MyCommunityPageManager") )
			{
				if ( null != GameObject.FindWithTag("ViewBadgeDetailDialog") )
					(GameObject.FindWithTag("ViewBadgeDetailDialog").GetComponent(typeof(MonoViewBadgeDetailDialog)) as MonoViewBadgeDetailDialog).Destroy();
				(GameObject.FindWithTag("MyCommunityPageManager").GetComponent(typeof(MonoMyCommunityPageManager)) as MonoMyCommunityPageManager).ViewBadgeList();
			}
		}
		else if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
		{
			GameObject errorDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			errorDialog.name = "FailDialog";
			
			(errorDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(FailTitleTextId, UnknownErrorTextId, OkButtonTextId, null);
		}

		return true;
	}

	public static  bool HandleUpgradeBadge (UpgradeBadgeReadPacket a)
	{
		// A successful upgrade only changes the request status. All other results show a dialog
		// and set a different status.
		if ( a.GetResult() == UpgradeBadgeReadPacket.ResultSuccess )
			RequestStatusManager.SetDone(RequestStatusManager.UpgradeBadgeRequest);
		else
		{
			// This error dialog is created without checking for an open one, so repeated failures
			// open one dialog each.
			GameObject errorDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			errorDialog.name = "FailDialog";
			
			int errorMsgID = 0;
			byte result = a.GetResult();
			if (result == UpgradeBadgeReadPacket.ResultTooFrequent)
				errorMsgID = UpgradeBadgeTooFrequentTextId;
			else if (result == UpgradeBadgeReadPacket.ResultSameBadge)
				errorMsgID = UpgradeBadgeSameTextId;
			else
				errorMsgID = UnknownErrorTextId;
			
			(errorDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(FailTitleTextId, errorMsgID, OkButtonTextId, null);
			RequestStatusManager.SetRefused(RequestStatusManager.UpgradeBadgeRequest);
		}
		return true;
	}

	public static  bool HandleResetBadge (ResetBadgeReadPacket a)
	{
		if ( a.GetResult() == ResetBadgeReadPacket.ResultSuccess )
		{
			// Success asks for the badge list again, and its answer is handled by
			// HandleGetBadgeList.
			GetBadgeListWritePacket reqBadgeListPacket = new GetBadgeListWritePacket();
			bool isSend = MonoNetworkManagerV2.GetInstance().SendPack(reqBadgeListPacket);

			if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
			{
				GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") ).name = "GeneralSingleButtonDialog";
				(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(ResetBadgeTitleTextId, ResetBadgeMessageTextId, null);
			}
		}
		else
		{
			// The fee value is only used by the not-enough branch, which substitutes it for #1.
			int result = a.GetFee();
			GameObject errorDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			errorDialog.name = "FailDialog";
			String message = null;
			byte retCode = a.GetResult();
			
			// For example, a not-enough result with a fee of 50 turns every #1 in the retry text
			// into 50. All the texts here are resolved to strings before Init.
			if (retCode == ResetBadgeReadPacket.ResultFailed)
				message = LocalizationGeneralLogicData.GetText(ResetBadgeInfoTextId);
			else if (retCode == ResetBadgeReadPacket.ResultNotEnough)
			{
				message = LocalizationGeneralLogicData.GetText(ResetBadgeRetryTextId);
				Regex pattern = new Regex("#1");
				if (pattern.IsMatch(message))
					message = pattern.Replace(message, ""+result);
			}
			else
				message = LocalizationGeneralLogicData.GetText(UnknownErrorTextId);
			
			(errorDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init( LocalizationGeneralLogicData.GetText(FailTitleTextId), message, null);
		}

		return true;
	}

	public static  bool HandleSyncEquipedItemEx (SyncEquipedItemExPacket a)
	{
		int count = a.GetSuitCount();
		int[] suitIDs = a.GetSuitIds();
		byte[] nEquipedFlag = a.GetEquipedFlags();
		// Row i holds the uids for suitIDs[i]. Column 0 goes to the CostumeUID array, columns 1 to
		// 3 to the WeaponUID arrays, columns 4 to 6 to the PossiveUID arrays, and column 7 to
		// pet_id.
		int[,] equipsUID = a.GetEquipUids();
		// Each array is loaded from PlayerPrefs and indexed by suit id, so every suit id sent must
		// be below the length of each stored array. Only suits sent in this packet are
		// overwritten; the others keep their stored values.
		int[] paintID = PlayerPrefsX.GetIntArray("CostumeUID");
		int[] wp1UID = PlayerPrefsX.GetIntArray("WeaponUID1");
		int[] wp2UID = PlayerPrefsX.GetIntArray("WeaponUID2");
		int[] wp3UID = PlayerPrefsX.GetIntArray("WeaponUID3");
		int[] possive1UID = PlayerPrefsX.GetIntArray("PossiveUID1");
		int[] possive2UID = PlayerPrefsX.GetIntArray("PossiveUID2");
		int[] possive3UID = PlayerPrefsX.GetIntArray("PossiveUID3");
		int pet_id = 0;
		for(int i=0;i<count;i++)
		{
			int id = suitIDs[i];
			// A flag of 0 means the suit is skipped. Flags from 1 to 7 log an error and leave the
			// suit unchanged. Only flags of 8 or more copy all eight slots.
			if(nEquipedFlag[i] == 0) continue;
			if(nEquipedFlag[i] < 8)SuperDebug.LogError(1, "getting suit with less than 8 equipments: "+id);
			else
			{
				paintID[id] = equipsUID[i, 0];
				wp1UID[id] = equipsUID[i, 1];
				wp2UID[id] = equipsUID[i, 2];
				wp3UID[id] = equipsUID[i, 3];
				possive1UID[id] = equipsUID[i, 4];
				possive2UID[id] = equipsUID[i, 5];
				possive3UID[id] = equipsUID[i, 6];
				// The pet slot (index 7) is taken only for the current suit. If the current suit
				// is not in the packet, 0 is passed.
				if(id == PlayerGeneralLogicV2.GetCurrentSuit())
					pet_id = equipsUID[i, 7];
			}
		}
		
		// The arrays are passed whole, so suits not in this packet keep their values as loaded
		// from PlayerPrefs.
		PlayerGeneralLogicV2.ApplyEquipmentSetup(paintID, wp1UID, wp2UID, wp3UID, possive1UID, possive2UID, possive3UID, pet_id);
		EquipmentGeneralLogic.ApplySortMode();

		return true;
	}

	public static  bool HandleSyncTask (SyncTaskPacket a)
	{
		// Tasks are applied as parallel arrays that share the same index.
		TaskGeneralLogic.ApplyTasks(a.GetIds(), a.GetStates(), a.GetProgress(), a.GetRewardFlags());
		return true;
	}

	public static  bool HandleSyncRewardTaskInfo (SyncRewardTaskInfoPacket a)
	{
		// This overload gets the refresh time where HandleSyncTask passes progress and reward
		// flags.
		TaskGeneralLogic.ApplyTasks(a.GetTaskIds(), a.GetStates(), a.GetRefreshTime());
		return true;
	}
	
	public static  bool HandlePowerUpEvent (PowerUpEventReadPacket a)
	{
		// Type, parameter and end timestamp go to PowerUpEventGeneralLogic together in one call.
		PowerUpEventGeneralLogic.SetEvent(a.GetEventType(), a.GetEventParam(), a.GetEventEndTimeStamp());
		return true;
	}

	public static  bool HandleSyncCommunityHistoryChat (SyncCommunityHistoryChatReadPacket a)
	{
		// The messages from the packet are passed to SetHistoryMessages as one list.
		ChatGeneralLogic.SetHistoryMessages(a.GetMessages());
		return true;
	}

	/// <summary>
	/// The result packet's contents are not read. The handler only asks for the PvP log, whose
	/// answer is handled by HandleGetPvpLog.
	/// </summary>
	public static  bool HandleCommitPvpResult (CommitPvPResultReadPacket a)
	{
		SuperDebug.Log(1, "CommitPvPResultReadPacket");
		GetPvPLogWritePacket reqPvpData = new GetPvPLogWritePacket();
		bool ret = MonoNetworkManagerV2.GetInstance().SendPack(reqPvpData);
		return true;
	}

	public static  bool HandleGetPvpLog (GetPvPLogReadPacket a)
	{
		SuperDebug.Log(1, "GetPvPLogReadPacket");
		// All five values from the log answer are stored together.
		PvPGeneralLogic.SetPvpLog(a.GetCount(), a.GetWinCount(), a.GetLoseCount(), a.GetRank(), a.GetLogs());
		return true;
	}

	public static  bool HandleSyncVip (SyncVIPReadPacket a)
	{
		// Until VIP data is ready, updates are dropped without being stored.
		if (!VIPGeneralLogic.IsReady())
			return true;
		// The old level and stamina status are read before the setters run, so the comparisons
		// below detect changes. For example, level 2 going to 3 triggers the level-up dialog.
		int ovip_level = VIPGeneralLogic.GetVipLevel();
		int vip_level = a.GetVipLevel();
		int stamina_status = VIPGeneralLogic.GetStaminaStatus();
		int stamina_status_new = a.GetStaminaRetrieveStatus();
		VIPGeneralLogic.SetVipLevel(vip_level);
		VIPGeneralLogic.SetStaminaStatus(stamina_status_new);
		VIPGeneralLogic.SetHcoinNeed(a.GetHcoinNeed());
		VIPGeneralLogic.SetFreeLife(a.GetFreeLife());
		VIPGeneralLogic.SetStaminaRetrievePoint(a.GetStaminaRetrievePoint());
		// The return value is the level whose gift was just received, and it is passed on to the
		// detail page.
		int received_level = VIPGeneralLogic.UpdateGiftStatus(a.GetGiftStatus());
		
		SuperDebug.Log(18, "vip_level="+vip_level);
		SuperDebug.Log(18, "hcoin_need="+a.GetHcoinNeed());
		SuperDebug.Log(18, "stamina_retrieve_status="+a.GetStaminaRetrieveStatus());
		SuperDebug.Log(18, "free_life="+a.GetFreeLife());
		SuperDebug.Log(18, "StaminaRetrievePoint="+a.GetStaminaRetrievePoint());
		SuperDebug.Log(18, "gift_status="+MiniJSON.Json.Serialize(a.GetGiftStatus()));
		SuperDebug.Log(18, "received_level="+received_level);
		
		if(null != GameObject.Find("VIPInfoBar"))
			(GameObject.Find("VIPInfoBar").GetComponent(typeof(MonoVIPInfoBar)) as MonoVIPInfoBar).RefreshVIPInfo();
			
		if (null != GameObject.FindWithTag("VIPDetailPageManager"))
			(GameObject.FindWithTag("VIPDetailPageManager").GetComponent(typeof(MonoVIPDetailPageManager)) as MonoVIPDetailPageManager).ShowGetAward(received_level);
		// The stamina dialog refreshes only when the status changed, while the player props
		// refresh on every accepted sync.
		if (stamina_status != stamina_status_new)
			if (null != GameObject.FindWithTag("StaminaRetriveDialog"))
				(GameObject.FindWithTag("StaminaRetriveDialog").GetComponent(typeof(MonoStaminaRetriveDialog)) as MonoStaminaRetriveDialog).Refresh();
		if(null != GameObject.FindWithTag("PlayerProps"))
			(GameObject.FindWithTag("PlayerProps").GetComponent( typeof(MonoPlayerProps)) as MonoPlayerProps).RefreshForStaminaRetrive();
		// The level-up dialog appears only on an increase and only from the store or notification
		// pages, because its button closes those pages.
		if (vip_level > ovip_level)
			if (null != GameObject.Find("StoreItemBoxPageManager") || null != GameObject.FindWithTag("NotificationBoxPageManager") )
			{
				GameObject dialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
				dialog.name = "VIPLevelUpDialog";
				String content = LocalizationGeneralLogicData.GetText(10703);
				Regex pattern = new Regex("#1");
				if (pattern.IsMatch(content))
				content = pattern.Replace(content, ""+ vip_level );
				(dialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(LocalizationGeneralLogicData.GetText(10470), content, new ButtonCallback(ShowVipDetailPage));
			}
		
		return true;
	}
	
	public static  bool HandleResetInfiniteLevel (ResetInfiniteLevelReadPacket a)
	{
		// This if has no braces, so it guards the inner if/else: the panel must be present for
		// either the reset or the error dialog. Without the panel, the packet is ignored.
		if( null != GameObject.FindWithTag("InsideWorldInfinitePanel") )
		if( a.IsSuccess() )
		( GameObject.FindWithTag("InsideWorldInfinitePanel").GetComponent(typeof(MonoInsideWorldInfinitePanel))as MonoInsideWorldInfinitePanel).OnReset();
		else
		{
			// Every failed reset shows ResetInfiniteLimitTextId, and the dialog is created even
			// when another one is open.
			GameObject errorDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			errorDialog.name = "FailDialog";
			
			(errorDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(FailTitleTextId, ResetInfiniteLimitTextId, OkButtonTextId, null);
		}
		
		return true;
	}
	
	public static  bool HandleGetInfiniteLevelRankAward (GetInfiniteLevelRankAwardReadPacket a)
	{
		int messageID;
		int result = a.GetResult();
		
		// Only the champion and armed-knight results mark the award as received. The knight result
		// shows its text without marking it.
		if(result == GetInfiniteLevelRankAwardReadPacket.ResultChampion)
		{
			messageID = RankAwardChampionTextId;
			PlayerGeneralLogicV2.MarkRankAwardGot();
		}
		else if(result == GetInfiniteLevelRankAwardReadPacket.ResultKnight)
			messageID = RankAwardKnightTextId;
		else if(result == GetInfiniteLevelRankAwardReadPacket.ResultArmedKnight)
		{
			messageID = RankAwardArmedKnightTextId;
			PlayerGeneralLogicV2.MarkRankAwardGot();
		}
		else
			messageID = UnknownErrorTextId;
			
		// The dialog is looked up by name rather than by tag, so it does not conflict with other
		// single-button dialogs.
		if(null == GameObject.Find("GetAwardDialog"))
		{
			// The rename is what lets the Find on the next line locate the new dialog by name. A
			// second award while this dialog is open shows nothing, even for the results that mark
			// the award.
			GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") ).name = "GetAwardDialog";
			(GameObject.Find("GetAwardDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(RankAwardTitleTextId, messageID, null);
		}
		
		return true;
	}
	
	public static  bool HandleGetStaminaToSave (GetStaminaToSavePacket a)
	{
		// The stamina and the cost reach only a newly created dialog. An open dialog is left
		// unchanged, and nothing is stored.
		if(null == GameObject.FindWithTag("StaminaRetriveDialog"))
		{
			(GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/VIP/StaminaRetriveDialog")) as GameObject).name = "StaminaRetriveDialog";
			(GameObject.FindWithTag("StaminaRetriveDialog").GetComponent(typeof(MonoStaminaRetriveDialog)) as MonoStaminaRetriveDialog).Init(a.GetStamina(), a.GetCost());
		}
		return true;
	}
	
	public static  bool HandleMapMiniGameChance (MapMiniGameChanceReadPacket a)
	{
		// The chance value is passed through unchanged.
		MapMiniGameGeneralLogic.SetActiveSessions(a.GetChances());
		return true;
	}
	
	public static  bool HandleSyncMiniGameResult (SyncMiniGameResultPacket a)
	{
		// Without the map page, the result is dropped.
		if(null != GameObject.FindWithTag("MapPageManager"))
		{
			MonoMapPageManager map = GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager))as MonoMapPageManager;
			map.GetMiniGameManager().ShowGameResult(a.GetResultType(), a.GetRewardCount(), a.GetRewardType());
		}
		
		return true;
	}
	
	/// <summary>
	/// Registered, but the packet is not read.
	/// </summary>
	public static  bool HandleSyncEasterEgg (SyncEasterEggPacket a)
	{
		return true;
	}

	public static  bool HandleGetCommunityLevel (GetCommunityLevelReadPacket a)
	{
		int cLevelIndex = a.GetLevelIndex();
		// When the level index changes, the old finish ranking is cleared before the new index is
		// stored.
		if (cLevelIndex != CommunityGeneralLogic.GetCommunityLevelIndex())
		{
			CommunityGeneralLogic.SetLevelFinishRankList((List<CommunityItem>)null);
			CommunityGeneralLogic.SetCommunityLevelIndex(cLevelIndex);
		}
		
		// The cast on null above selects the List<CommunityItem> overload. This call passes the
		// current stage instead, so it resolves to whichever overload takes that type.
		CommunityGeneralLogic.SetLevelFinishRankList(	a.GetCurrentStage() );
		
		MapGeneralLogicV2.ApplyCommunityLevels(	a.GetCommunityLevelType(), a.GetCurrentStage(), a.GetBossHp(),
							a.GetMaxBossHp(), a.GetLevelIds(), a.GetLevelFlags(), 
							a.GetStageIds(), a.GetDamages()	);
		
		// The map buttons are refreshed only when the hard flag actually changes.
		if (CommunityGeneralLogic.GetCommunityLevelHard() != a.GetHardMode())
		{
			CommunityGeneralLogic.SetCommunityLevelHard(a.GetHardMode());
			
			if(null != GameObject.FindWithTag("MapPageManager") )
			{
				(GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager)) as MonoMapPageManager).RefreshCommunityLevelButtons();
				(GameObject.FindWithTag("MapPageManager").GetComponent(typeof(MonoMapPageManager)) as MonoMapPageManager).RefreshCommunityLevelHardButtonText();
			}
		}
		
		return true;
	}

	public static  bool HandleGetCommunityLevelFinishRankList (GetCommunityLevelFinishRankListReadPacket a)
	{
		if (a.GetResult() == GetCommunityLevelFinishRankListReadPacket.ResultSuccess)
		{
			SuperDebug.Log(15, "OnGetCommunityLevelFinishRankList");
						
			CommunityGeneralLogic.SetLevelFinishRankList(a.GetRankList());
			// The player's own rank is stored through SetWeeklyRankList, the same setter the
			// weekly ranking uses.
			CommunityGeneralLogic.SetWeeklyRankList(a.GetSelfRank());
			
			if (null != GameObject.FindWithTag("CommunityRankBoxPageManager"))
				(GameObject.FindWithTag("CommunityRankBoxPageManager").GetComponent(typeof(MonoCommunityRankBoxPageManager)) as MonoCommunityRankBoxPageManager).Refresh(CommunityGeneralLogic.RankTypeLevelFinish);
		}
		else if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
		{
			GameObject errorDialog = (GameObject)GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") );
			errorDialog.name = "FailDialog";
			
			int errorMsgID = 0;
			byte result = a.GetResult();
			if (result == GetCommunityLevelFinishRankListReadPacket.ResultUnavailable)
				errorMsgID = CommunityRankUnavailableTextId;
			else if (result == GetCommunityLevelFinishRankListReadPacket.ResultUnknown)
				errorMsgID = UnknownErrorTextId;
			else
				errorMsgID = UnknownErrorTextId;
			
			(errorDialog.GetComponent(typeof(MonoGeneralSingleButtonDialog))as MonoGeneralSingleButtonDialog).Init(FailTitleTextId, errorMsgID, OkButtonTextId, null);
		}
	
		return true;
	}
	
	/// <summary>
	/// Does nothing with the answer. The stored hard flag changes only when HandleGetCommunityLevel
	/// sees a different value.
	/// </summary>
	public static  bool HandleSetCommunityLevelHard (SetCommunityLevelHardReadPacket a)
	{
		return true;
	}

	public static  bool HandleSyncAdditionalFriend (SyncAdditionalFriendReadPacket a)
	{
		// The incoming friends are appended to the list returned for the extra friends, and the
		// result replaces the whole friend list. Whether this changes the stored extra list
		// depends on whether a copy is returned.
		List<FriendItemV2> oldFriends = FriendGeneralLogicV2.GetExtraFriends();
		oldFriends.AddRange(a.GetFriends());
		RefreshFriendList(oldFriends);
		
		return true;
	}

	public static  bool HandleSyncWorldBoss (SyncWorldBossReadPacket a)
	{
		// Boss info is stored before the panel is refreshed, so the refresh sees the new values.
		WorldBossGeneralLogic.SetBossInfo(a.GetBossInfo());
		
		if(null != GameObject.Find("WorldBossPanel"))
			(GameObject.Find("WorldBossPanel").GetComponent(typeof(MonoWorldBossPanel))as MonoWorldBossPanel).Refresh();
		return true;
	}

	public static  bool HandleSyncWorldBossRank (SyncWorldBossRankReadPacket a)
	{
		// The request status is set the same way at the start and at the end of the handler.
		RequestStatusManager.SetDone(RequestStatusManager.SyncWorldBossRankRequest);
		List<RankPlayerItem> rankPlayerList = a.GetRankPlayers();
		int rankType = a.GetRankType();
		int selfRank = a.GetSelfRank();
		// The list is stored first and then shown on the rank page, if it is open, with the same
		// three values.
		WorldBossGeneralLogic.SetRankPlayers(rankType, selfRank, rankPlayerList);
		if(null != GameObject.Find("WorldBossRankBoxPageManager"))
			(GameObject.Find("WorldBossRankBoxPageManager").GetComponent(typeof(MonoWorldBossRankBoxPageManager))as MonoWorldBossRankBoxPageManager).ShowRankList(rankType, selfRank, rankPlayerList);
		RequestStatusManager.SetDone(RequestStatusManager.SyncWorldBossRankRequest);
		return true;
	}
	
	public static  bool HandleSyncWorldBossExchange(SyncWorldBossExchangePacket a)
	{
		int result = a.GetResult();
		int coinRemaining = a.GetCoinRemaining();
		
		// The coin count is stored before the result is checked, so it is updated even when the
		// exchange fails.
		WorldBossGeneralLogic.SetCoin(coinRemaining);
		
		if(result == SyncWorldBossExchangePacket.ResultSuccess)
		{
			if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
			{
				GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") ).name = "GeneralSingleButtonDialog";
				(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(ExchangeItemFrame.ExchangeTitleTextId, WorldBossCoinTextId, OkButtonTextId, null);
			}
			
			if(null != GameObject.Find("WorldBossExchangePageManager"))
				(GameObject.Find("WorldBossExchangePageManager").GetComponent(typeof(MonoWorldBossExchangePageManager))as MonoWorldBossExchangePageManager).SetCoinDisplay(coinRemaining);
		}
		else if(result == SyncWorldBossExchangePacket.ResultFailed)
		{
			if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
			{
				GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") ).name = "GeneralSingleButtonDialog";
				(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(ExchangeItemFrame.ExchangeTitleTextId, WorldBossExchangeTextId, OkButtonTextId, null);
			}
		}
		else
		{
			if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
			{
				GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") ).name = "GeneralSingleButtonDialog";
				(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(ExchangeItemFrame.ExchangeTitleTextId, UnknownErrorTextId, OkButtonTextId, null);
			}
		}
		
		// The request ends as done for every result, failures included.
		RequestStatusManager.SetDone(RequestStatusManager.SyncWorldBossExchangeRequest);
		
		return true;
	}
	
	public static  bool HandleSyncInsideWorldExchange(SyncInsideWorldExchangePacket a)
	{
		int result = a.GetResult();
		int coinRemaining = a.GetCoinRemaining();
		
		// As with the world boss exchange, the remaining value is stored for every result. A
		// result that matches none of the three codes shows no dialog.
		InsideWorldGeneralLogic.SetPendingCost(coinRemaining);
		
		if(result == SyncInsideWorldExchangePacket.ResultSuccess)
		{
			if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
			{
				GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") ).name = "GeneralSingleButtonDialog";
				(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(ExchangeItemFrame.ExchangeTitleTextId, WorldBossCoinTextId, OkButtonTextId, null);
			}
		
			if(null != GameObject.Find("InsideWorldExchangePageManager"))
				(GameObject.Find("InsideWorldExchangePageManager").GetComponent(typeof(MonoInsideWorldExchangePageManager))as MonoInsideWorldExchangePageManager).SetCoinDisplay(coinRemaining);
		}
		else if(result == SyncInsideWorldExchangePacket.ResultFailed)
		{
			if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
			{
				GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") ).name = "GeneralSingleButtonDialog";
				(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(ExchangeItemFrame.ExchangeTitleTextId, InsideWorldExchangeFailTextId, OkButtonTextId, null);
			}
		}
		else if(result == SyncInsideWorldExchangePacket.ResultUnknown)
		{
			if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
			{
				GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") ).name = "GeneralSingleButtonDialog";
				(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(ExchangeItemFrame.ExchangeTitleTextId, UnknownErrorTextId, OkButtonTextId, null);
			}
		}
		
		// Done for every result, as in the world boss exchange.
		RequestStatusManager.SetDone(RequestStatusManager.SyncInsideWorldExchangeRequest);
		
		return true;
	}
	
	public static  bool HandleSyncCustomEggMachine(SyncCustomEggMachinePacket a)
	{
		VIPGeneralLogic.SetCustomEggMachine(a.GetMachineId());
		// This returns false. The dispatcher ignores the return value.
		return false;
	}

	public static  bool HandleSyncInsideWorld (SyncInsideWorldPacket a)
	{
		InsideWorldGeneralLogic.SetEnabled(a.IsEnabled());
		InsideWorldGeneralLogic.SetWorldLine(a.GetWorldLine());
		InsideWorldGeneralLogic.SetWorldTier(a.GetWorldTier());
		InsideWorldGeneralLogic.SetSelectedChapter(a.GetChapter());
		// The coin value is stored through SetPendingCost, the same setter the exchange handler
		// uses for the remaining coins.
		InsideWorldGeneralLogic.SetPendingCost(a.GetCoin());
		return true;
	}

	public static  bool HandleInsideWorldChangeLine (InsideWorldChangeLineReadPacket a)
	{
		// The line id from the packet is stored before the request is marked done.
		InsideWorldGeneralLogic.SetWorldLine(a.GetLineId());
		RequestStatusManager.SetDone(RequestStatusManager.InsideWorldChangeLineRequest);
		return true;
	}

	public static  bool HandleSyncLevelFightCountInfo (SyncLevelFightCountInfoReadPacket a)
	{
		// Level ids and fight counts go to LoadStageIndexMap as a pair of arrays.
		MapGeneralLogicV2.LoadStageIndexMap(a.GetLevelIds(), a.GetFightCounts() );
		
		return true;
	}

	public static  bool HandleSyncInsideWorldRank (SyncInsideWorldRankReadPacket a)
	{
		List<RankPlayerItem> rankPlayerList	= a.GetRankPlayers();
		int rankType		= a.GetRankType();
		int selfRank		= a.GetSelfRank();
		
		// Only for ModeTwo is the player's own row searched to store the rank and the percentage.
		// Each matching row overwrites the previous one.
		if(rankType == InsideWorldGeneralLogic.ModeTwo )
		{
			for(int i = 0; i < rankPlayerList.Count; ++i)
			{
				RankPlayerItem item = rankPlayerList[i];
				if(item.GetPlayerId() == PlayerGeneralLogicV2.GetUserId() )
					InsideWorldGeneralLogic.SetProgress(item.GetRank(), a.GetRankPercent());
			}
		}
		
		// Stored for every rank type, then shown on the rank page and the menu bar when they are
		// open.
		InsideWorldGeneralLogic.SetRankPlayers(rankType, selfRank, rankPlayerList);
		if(null != GameObject.Find("InsideWorldRankBoxPageManager"))
			(GameObject.Find("InsideWorldRankBoxPageManager").GetComponent(typeof(MonoInsideWorldRankBoxPageManager))as MonoInsideWorldRankBoxPageManager).ShowRankList(rankType, selfRank, rankPlayerList);
		
		if(null != GameObject.Find("InsideWorldRankMenuBar"))
			(GameObject.Find("InsideWorldRankMenuBar").GetComponent(typeof(MonoInsideWorldRankMenuBar)) as MonoInsideWorldRankMenuBar).UpdateRankPercent();
		
		RequestStatusManager.SetDone(RequestStatusManager.SyncInsideWorldRankRequest);
		
		return true;
	}

	public static  bool HandleGetEmblemList (GetEmblemListReadPacket a)
	{
		// The whole emblem list is replaced. The false return is not read by the dispatcher.
		EmblemGeneralLogic.ReplaceItems(a.GetEmblemItems());
		return false;
	}

	public static  bool HandleSetEquipedEmblem (SetEquipedEmblemReadPacket a)
	{
		// When the last argument sent is still the pending value, the packet is not handled and no
		// dialog is shown.
		if(EmblemGeneralLogic.GetLastSentArgument() == EmblemGeneralLogic.pendingSendValue)
			return false;
		int retCode = a.GetResult();
		if(retCode == SetEquipedEmblemReadPacket.ResultSuccess)
		{
			// On success, the equipped id comes from the last sent emblem, not from the packet.
			// Results other than success and failed show nothing.
			EmblemGeneralLogic.SetEquippedEmblemId(EmblemGeneralLogic.GetLastSentEmblemId());
			if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
			{
				// An argument equal to SecondState shows EmblemCannotRemoveTextId, and any other
				// argument shows EmblemTitleOnlyTextId.
				GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") ).name = "GeneralSingleButtonDialog";
				(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(EmblemInfoTitleTextId, EmblemGeneralLogic.GetLastSentArgument() != EmblemGeneralLogic.SecondState ? EmblemTitleOnlyTextId : EmblemCannotRemoveTextId, OkButtonTextId, null);
			}
		}
		else if(retCode == SetEquipedEmblemReadPacket.ResultFailed)
		{
			if(null == GameObject.FindWithTag("GeneralSingleButtonDialog"))
			{
				GameObject.Instantiate( AssetBundleDataV2.LoadAsset("MenusV2/General/GeneralSingleButtonDialog") ).name = "GeneralSingleButtonDialog";
				(GameObject.FindWithTag("GeneralSingleButtonDialog").GetComponent(typeof(MonoGeneralSingleButtonDialog)) as MonoGeneralSingleButtonDialog).Init(EmblemInfoTitleTextId, UnknownErrorTextId, OkButtonTextId, null);
			}
		}
		return false;
	}
	
	/// <summary>
	/// Callback of the join success dialog. It switches to tab 3 whenever the menu tab exists, with
	/// no page check, unlike the quit and dismiss callbacks.
	/// </summary>
	internal static void OpenCommunityTabAfterJoin()
	{
		if (null != GameObject.FindWithTag("MainMenuTab"))
			(GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)) as MonoMainMenuTab).ChangeActiveTab(3);
	}
	
	internal static void OpenCommunityTabAfterQuit()
	{
		// The community tab opens only when one of the community pages is still open. This uses
		// the same page set as the quit check in HandleSyncCommunityId.
		if (   null == GameObject.FindWithTag("MyCommunityPageManager")
			&& null == GameObject.FindWithTag("SetupCommunityPageManger")
			&& null == GameObject.FindWithTag("CommunityRankBoxPageMenuBar")
			&& null == GameObject.FindWithTag("BadgeBoxPageManager") )
			return;
		
		if (null != GameObject.FindWithTag("MainMenuTab"))
			(GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)) as MonoMainMenuTab).ChangeActiveTab(3);
	}
	
	/// <summary>
	/// Same page check as OpenCommunityTabAfterQuit, used by the dismiss success dialog.
	/// </summary>
	internal static void OpenCommunityTabAfterDismiss()
	{
		if (   null == GameObject.FindWithTag("MyCommunityPageManager")
			&& null == GameObject.FindWithTag("SetupCommunityPageManger")
			&& null == GameObject.FindWithTag("CommunityRankBoxPageMenuBar")
			&& null == GameObject.FindWithTag("BadgeBoxPageManager") )
			return;
		
		if (null != GameObject.FindWithTag("MainMenuTab"))
			(GameObject.FindWithTag("MainMenuTab").GetComponent(typeof(MonoMainMenuTab)) as MonoMainMenuTab).ChangeActiveTab(3);
	}
	
	internal static void SendCommunitySearchRequest()
	{
		SearchCommunityWritePacket reqSearchCommunityPack = new SearchCommunityWritePacket(CommunityGeneralLogic.GetMyCommunityId(), SearchCommunityWritePacket.SearchById);
		bool isSend = MonoNetworkManagerV2.GetInstance().SendPack(reqSearchCommunityPack);
	}
	
	/// <summary>
	/// Callback of the setup notice dialog. If the setup page closed before the player confirmed,
	/// nothing happens.
	/// </summary>
	internal static void BackSetupCommunityPage()
	{
		if (null != GameObject.FindWithTag("SetupCommunityPageManger"))
			(GameObject.FindWithTag("SetupCommunityPageManger").GetComponent(typeof(MonoSetupCommunityPageManger)) as MonoSetupCommunityPageManger).BackCallBack();
	}
	
	/// <summary>
	/// Sends the same request as SendCommunitySearchRequest and is used by the award success
	/// dialog.
	/// </summary>
	internal static void SendCommunitySearchAfterAward()
	{
		SearchCommunityWritePacket reqSearchCommunityPack = new SearchCommunityWritePacket(CommunityGeneralLogic.GetMyCommunityId(), SearchCommunityWritePacket.SearchById);
		MonoNetworkManagerV2.GetInstance().SendPack(reqSearchCommunityPack);
	}
	
	internal static void ShowVipDetailPage()
	{
		// The store, notification and top-button pages are destroyed before the VIP detail page is
		// created, and only if the detail page does not already exist.
		if (null == GameObject.Find("VIPDetailPageManager"))
		{
			if (null != GameObject.Find("StoreItemBoxPageManager"))
				(GameObject.Find("StoreItemBoxPageManager").GetComponent(typeof(MonoStoreItemBoxPageManager)) as MonoStoreItemBoxPageManager).Destroy();
			if (null != GameObject.Find("NotificationBoxPageManager"))
				(GameObject.Find("NotificationBoxPageManager").GetComponent(typeof(MonoNotificationBoxPageManager)) as MonoNotificationBoxPageManager).Destroy();
			if (null != GameObject.Find("OtherTopBtnManager"))
				(GameObject.Find("OtherTopBtnManager").GetComponent(typeof(MonoOtherTopButtonManager)) as MonoOtherTopButtonManager).Destroy();
			
			// The rename is what lets the Find on the next line locate the new page by name.
			GameObject.Instantiate(AssetBundleDataV2.LoadAsset("MenusV2/VIP/VIPDetailPageManager")).name = "VIPDetailPageManager";
			(GameObject.Find("VIPDetailPageManager").GetComponent(typeof(MonoVIPDetailPageManager)) as MonoVIPDetailPageManager).Init(MonoStoreItemBoxPageManager.FROM_VIP_LEVEL_UP);
		}
	}
}
