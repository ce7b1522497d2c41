/*
 * Keeps the player's friends, a separate short friend list and notifications in static lists, and
 * saves the main friend list, the ordinary notifications and the highest received notification id
 * through GameDataStore. Initialize must run first: it creates the lists, then Load refills them
 * from the flat int and string arrays that ToFriendArray and ToNotificationStringArray produce.
 * Adding, removing or replacing friends re-sorts the main list by SortMode and saves it at once.
 * Notifications are split by message type into three lists, and only the ordinary one is saved. A
 * daily count of costume PvP fights is kept directly in GameDataStore.
 */
using System;
using System.Collections.Generic;
[System.Serializable]
public class FriendGeneralLogicV2
{


	[System.NonSerialized]
	public static int ListPageSize = 		10;
	[System.NonSerialized]
	public static int RefreshCooldown =	5;
	[System.NonSerialized]
	public static int MinFriendCount =	10;
	/// <summary>
	/// Only SetMaxFriends changes this, and it stores one more than the level it receives.
	/// </summary>
	[System.NonSerialized]
	private static int max_friend_count =	100;
	[System.NonSerialized]
	public static int DisplayLimit =		20;
	
	/// <summary>
	/// ApplySort sorts this list in place whenever it changes. GetFriends returns this same object,
	/// so callers see later adds and removals.
	/// </summary>
	[System.NonSerialized]private static List<FriendItemV2> current_friend_list;	//List of current Friends
	[System.NonSerialized]private static List<FriendItemV2> recommend_friend_list;
	/// <summary>
	/// Filled by SetSortedFriends and ordered with CompareByRankThenDistance; RefreshFriendStatus
	/// removes entries from it. It is never saved.
	/// </summary>
	[System.NonSerialized]private static List<FriendItemV2> mini_friend_list;
	/// <summary>
	/// Holds every message type except the two that are routed to new_notification_list and
	/// continous_battle_notification_list; only this list is written to disk.
	/// </summary>
	[System.NonSerialized]private static List<NotificationItemV2> old_notification_list;
	[System.NonSerialized]private static List<NotificationItemV2> new_notification_list;
	[System.NonSerialized]private static List<NotificationItemV2> continous_battle_notification_list;
	
	/// <summary>
	/// Highest id among notifications added to old_notification_list; SaveData(3) stores it under
	/// key index 2.
	/// </summary>
	[System.NonSerialized]private static int max_recv_notifi_id;
	[System.NonSerialized]private static short friend_left_talking_pack_times;
	[System.NonSerialized]private static int friend_left_talking_pack_time_ms;
	[System.NonSerialized]private static int query_assist_server_pvp_time;
	
	/// <summary>
	/// Holds one of the four FriendState constants; ApplySort maps each constant to a comparison.
	/// </summary>
	[System.NonSerialized]public static int SortMode;

	/// <summary>
	/// Load and SaveData use entries 0 to 2. Entries 3 to 5 are also written as literal strings
	/// further down in this class, so renaming one here means renaming that literal too.
	/// ClearStoredKeys deletes all six.
	/// </summary>
	[System.NonSerialized]private static string[] PlayerPrefs_Keys = {"FriendList",
										"NotificationList",
										"MaxRecvNotifiID",
										"HasSyncedFriendData",
										"CurrentCostumeServerPvPTimes",
										"LastCostumeServerPvPTime"};	
	
	/// <summary>
	/// The lists are created before Load because Load appends to them instead of assigning them.
	/// The default sort mode selects CompareByRank.
	/// </summary>
	public static void Initialize()
	{
		current_friend_list = new List<FriendItemV2>();
		mini_friend_list = new List<FriendItemV2>();
		old_notification_list = new List<NotificationItemV2>();
		new_notification_list = new List<NotificationItemV2>();
		continous_battle_notification_list = new List<NotificationItemV2>();
		
		max_recv_notifi_id = 0;
		friend_left_talking_pack_times = 0;
		friend_left_talking_pack_time_ms = 0;
		
		SortMode = FriendGeneralLogicDataV2.FriendStateOnline;
		
		Load();
	}
	
	public static void SetSortMode(int type)
	{
		SortMode = type;
		// Re-sorts immediately so GetFriends reflects the new mode.
		ApplySort();
	}
	
	/// <summary>
	/// Online sorts by VIP level, Away by established time, Busy by equipment score and Offline by
	/// level. The sort runs in place on current_friend_list.
	/// </summary>
	public static void ApplySort()
	{
		Comparison<FriendItemV2> myCp = null;
		int mode = SortMode;
		if(mode == FriendGeneralLogicDataV2.FriendStateOnline)
			myCp = CompareByRank;
		else if(mode == FriendGeneralLogicDataV2.FriendStateAway)
			myCp = CompareByKeyA;
		else if(mode == FriendGeneralLogicDataV2.FriendStateBusy)
			myCp = CompareByPower;
		else if(mode == FriendGeneralLogicDataV2.FriendStateOffline)
			myCp = CompareByLevel;
		current_friend_list.Sort(myCp);
	}
	
	/// <summary>
	/// Earlier established time sorts first. Example: a=100, b=200 gives 100 &gt;= 200 false, so it
	/// returns -1 and a comes before b.
	/// </summary>
	public static int CompareByKeyA(FriendItemV2 a, FriendItemV2 b)
	{
		return a.GetEstablishedTime() >= b.GetEstablishedTime() ? (a.GetEstablishedTime() <= b.GetEstablishedTime() ? 0 : 1) : -1;
	}
	
	/// <summary>
	/// Higher VIP level sorts first, because -1 is returned when a's level is greater; equal levels
	/// fall back to CompareByKeyA. Example: a VIP 3 and b VIP 1 give -1, so a is placed first.
	/// </summary>
	public static int CompareByRank(FriendItemV2 a, FriendItemV2 b)
	{
		return a.GetVipLevel() >= b.GetVipLevel() ? (a.GetVipLevel() <= b.GetVipLevel() ? CompareByKeyA(a, b) : -1) : 1;
	}
	
	/// <summary>
	/// Each distance is the absolute gap between a friend's level and the player's exp level. The
	/// result is 1 when b's gap is larger, so larger gaps sort first. Example: player level 20, a
	/// level 21 (gap 1), b level 25 (gap 4) gives 1, so b goes before a.
	/// </summary>
	private static int CompareByLevelDistance(FriendItemV2 a, FriendItemV2 b)
	{
		byte sorter1 = (byte)(PlayerGeneralLogicV2.GetExpLevel() <= a.GetLevel() ? a.GetLevel() - PlayerGeneralLogicV2.GetExpLevel() : PlayerGeneralLogicV2.GetExpLevel() - a.GetLevel());
		byte sorter2 = (byte)(PlayerGeneralLogicV2.GetExpLevel() <= b.GetLevel() ? b.GetLevel() - PlayerGeneralLogicV2.GetExpLevel() : PlayerGeneralLogicV2.GetExpLevel() - b.GetLevel());
		
		return sorter2 >= sorter1 ? (sorter2 <= sorter1 ? 0 : 1) : -1;
	}
	
	/// <summary>
	/// VIP ordering matches CompareByRank, but equal VIP levels fall to CompareByLevelDistance.
	/// </summary>
	public static int CompareByRankThenDistance(FriendItemV2 a, FriendItemV2 b)
	{
		return a.GetVipLevel() >= b.GetVipLevel() ? (a.GetVipLevel() <= b.GetVipLevel() ? CompareByLevelDistance(a, b) : -1) : 1;
	}
	
	public static int CompareByLevel(FriendItemV2 a, FriendItemV2 b)
	{
		// Higher level first: a at 30 and b at 10 give -1.
		return a.GetLevel() >= b.GetLevel() ? (a.GetLevel() <= b.GetLevel() ? 0 : -1) : 1;
	}
	
	public static int CompareByPower(FriendItemV2 a, FriendItemV2 b)
	{
		// Higher equipped items score first; equal scores compare as 0.
		return a.GetEquipedItemsScore() >= b.GetEquipedItemsScore() ? (a.GetEquipedItemsScore() <= b.GetEquipedItemsScore() ? 0 : -1) : 1;
	}
	
	/// <summary>
	/// A missing key clears the matching list or resets the id to 0, so no stale in-memory value
	/// survives a reload.
	/// </summary>
	private static void Load()
	{
		//Load Friend List
		if(GameDataStore.GetInstance().HasKey(PlayerPrefs_Keys[0]))
			LoadFriendList(PlayerPrefsX.GetIntArray(PlayerPrefs_Keys[0]));
		else
			current_friend_list.Clear();
		//Load Notification List
		if(GameDataStore.GetInstance().HasKey(PlayerPrefs_Keys[1]))
			LoadNotificationList(PlayerPrefsX.GetStringArray(PlayerPrefs_Keys[1]));
		else
			old_notification_list.Clear();
		//Load Max Notification Id
		if(GameDataStore.GetInstance().HasKey(PlayerPrefs_Keys[2]))
			max_recv_notifi_id = GameDataStore.GetInstance().GetInt(PlayerPrefs_Keys[2]);
		else
			max_recv_notifi_id = 0;
		
		// Creates the costume PvP count key with 0 only when it is absent; an existing count is
		// kept.
		if(!GameDataStore.GetInstance().HasKey(PlayerPrefs_Keys[4]))
			GameDataStore.GetInstance().SetInt(PlayerPrefs_Keys[4], 0);
	}
	
	//1: Friend List; 2: Notification List; 3: Max Notification Id
	public static void SaveData(byte type)
	{
		if(type == 1)
		{
			// An empty list deletes its key instead of storing an empty array, so the next Load
			// takes the clear branch.
			if(current_friend_list.Count == 0)
				GameDataStore.GetInstance().DeleteKey(PlayerPrefs_Keys[0]);
			else
				PlayerPrefsX.SetIntArray(PlayerPrefs_Keys[0], ToFriendArray(current_friend_list));
		}
		else if(type == 2)
		{
			if(old_notification_list.Count == 0)
				GameDataStore.GetInstance().DeleteKey(PlayerPrefs_Keys[1]);
			else
			{
				bool result = PlayerPrefsX.SetStringArray(PlayerPrefs_Keys[1], ToNotificationStringArray(old_notification_list));
			}
		}
		else if(type == 3)
		{
			GameDataStore.GetInstance().SetInt(PlayerPrefs_Keys[2], max_recv_notifi_id);
		}
		// Runs for every type value, including values other than 1 to 3, which store nothing but
		// still flush the store.
		GameDataStore.GetInstance().Save();
	}
	
	public static void ClearStoredKeys()
	{
		// The sync flag and the costume counters are deleted as well, and the store is flushed
		// once afterwards. The in-memory lists are not touched.
		for(int i=0; i < PlayerPrefs_Keys.Length; i++)
			GameDataStore.GetInstance().DeleteKey(PlayerPrefs_Keys[i]);
		GameDataStore.GetInstance().Save();
	}
	
	public static List<FriendItemV2> GetFriends()
	{
		return current_friend_list;
	}
	
	public static List<FriendItemV2> GetSortedFriends()
	{
		return mini_friend_list;
	}
	
	public static void SetMaxFriends(int list_level)
	{
		// Example: a list level of 4 sets the maximum to 5.
		max_friend_count = list_level + 1;
	}
	
	public static void AddFriend(FriendItemV2 newFriend)
	{
		// Once friend data has been synced (the sync key exists), a friend already in the list
		// keeps its new flag and last fight time, and the old entry is removed so the id appears
		// only once; an unknown friend is flagged new. Before the first sync every added friend is
		// marked not new with fight time 0.
		if(IsFriendQueryTimeout())
		{
			FriendItemV2 old_friend_detail = FindFriend(newFriend.GetPlayerId());
			if(old_friend_detail != null)
			{
				newFriend.SetIsNew(old_friend_detail.GetIsNew());
				newFriend.SetLastFightTime(old_friend_detail.GetLastFightTime());
				current_friend_list.Remove(old_friend_detail);
			}
			else
			{
				newFriend.SetIsNew(true);
				newFriend.SetLastFightTime(0);
			}
		}
		else
		{
			newFriend.SetIsNew(false);
			newFriend.SetLastFightTime(0);
		}
		
		// The list is re-sorted and saved after every single add.
		current_friend_list.Add(newFriend);
		ApplySort();
		SaveData(1);
	}
	
	public static int GetMaxFriends()
	{
		return max_friend_count;
	}
	
	public static int GetFriendCount()
	{
		return current_friend_list.Count;
	}
	
	public static void ClearFriends()
	{
		current_friend_list.Clear();
	}
	
	public static void RemoveFriend(int uid)
	{
		FriendItemV2 target = FindFriend(uid);
		if(target != null) current_friend_list.Remove(target);
		// The list is saved even when no friend has this uid.
		SaveData(1);
	}
	
	/// <summary>
	/// Linear search in the current sort order; the first match is returned, or null.
	/// </summary>
	public static FriendItemV2 FindFriend(int id)
	{
		for(int i = 0; i < current_friend_list.Count; i++)
			if(current_friend_list[i].GetPlayerId() == id)
				return current_friend_list[i];
		return null;
	}
	
	public static FriendItemV2 FindSortedFriend(int id)
	{
		for(int i = 0; i < mini_friend_list.Count; i++)
			if(mini_friend_list[i].GetPlayerId() == id)
				return mini_friend_list[i];
		return null;
	}
	
	public static FriendItemV2 FindFirstFlaggedFriend()
	{
		// Returns the first friend, in the current sort order, whose established flag is set, or
		// null.
		for(int i = 0; i < current_friend_list.Count; i++)
			if(current_friend_list[i].IsEstablishedFlagSet())
				return current_friend_list[i];
		return null;
	}
	
	public static void ReplaceFriends(List<FriendItemV2> newFriends)
	{
		// The flag rules match AddFriend, but old entries are only read here because the whole
		// list is then swapped for the caller's list object.
		foreach(FriendItemV2 newFriend in newFriends)
		{
			if(IsFriendQueryTimeout())
			{
				FriendItemV2 old_friend_detail = FindFriend(newFriend.GetPlayerId());
				if(old_friend_detail != null)
				{
					newFriend.SetIsNew(old_friend_detail.GetIsNew());
					newFriend.SetLastFightTime(old_friend_detail.GetLastFightTime());
				}
				else
				{
					newFriend.SetIsNew(true);
					newFriend.SetLastFightTime(0);
				}
			}
			else
			{
				newFriend.SetIsNew(false);
				newFriend.SetLastFightTime(0);
			}
		}
		current_friend_list = newFriends;
		ApplySort();
		// The first replacement made before any sync sets the sync flag, and SaveData then flushes
		// it with the list. Example: a first load of 5 friends marks all 5 not new; a later load
		// that adds a sixth friend flags only that one as new.
		if(!IsFriendQueryTimeout())
			MarkFriendDataSynced();
		SaveData(1);
	}
	
	public static void SetSortedFriends(List<FriendItemV2> newFriends)
	{
		// Keeps the caller's list object and sorts it in place.
		mini_friend_list = newFriends;
		mini_friend_list.Sort(CompareByRankThenDistance);
	}
	
	static private void LoadFriendList(int[] FriendIntData)
	{
		// Records have a fixed stride of FriendItemV2.SkillSlotCount ints, and only the first
		// three slots of each are read: player id, new flag and last fight time. Integer division
		// drops a trailing partial record.
		int data_count = FriendItemV2.SkillSlotCount;
		FriendItemV2 _friend = null;
		for(int i=0; i < FriendIntData.Length / data_count; i++)
		{
			_friend = new FriendItemV2(FriendIntData[i * data_count + 0]);
			// Only the value 1 means new; ToFriendArray writes 2 for not new, and any other value
			// also reads as not new.
			_friend.SetIsNew(FriendIntData[i * data_count + 1] == 1 ? true : false);
			_friend.SetLastFightTime(FriendIntData[i * data_count + 2]);
			current_friend_list.Add(_friend);
		}
		ApplySort();
	}
	
	//Converts a friend list to compact size int array, for save and load
	public static int[] ToFriendArray(List<FriendItemV2> src)
	{
		int data_count = FriendItemV2.SkillSlotCount;
		// Uses the same stride as LoadFriendList, so slots past the third in each record stay 0.
		int[] FriendIntData = new int[src.Count * data_count];
		for(int i=0; i < src.Count; i++)
		{
			FriendIntData[i * data_count + 0] = src[i].GetPlayerId();
			FriendIntData[i * data_count + 1] = src[i].GetIsNew() ? 1 : 2;
			FriendIntData[i * data_count + 2] = src[i].GetLastFightTime();
		}
		return FriendIntData;
	}
	
	public static void AddNotification(NotificationItemV2 newNotify)
	{
		// A notification with the same type and id (id alone for the two special types) replaces
		// the stored one and keeps its new flag. It is removed from all three lists, then added to
		// the one its type selects.
		NotificationItemV2 old_notify_data = FindNotification(newNotify.GetMessageType(), (int)newNotify.GetId());
		if(old_notify_data != null)
		{
			newNotify.SetIsNew(old_notify_data.GetIsNew());
			old_notification_list.Remove(old_notify_data);
			new_notification_list.Remove(old_notify_data);
			continous_battle_notification_list.Remove(old_notify_data);
		}
		else
		{
			newNotify.SetIsNew(true);
		}
		
		if(newNotify.GetMessageType() == QueryNotificationListReadPacket.NOTIFICATION_TYPE_CONFIDANT_COSTUME)
			new_notification_list.Add(newNotify);
		else if(newNotify.GetMessageType() == QueryNotificationListReadPacket.NOTIFICATION_TYPE_PVP_BATTLE_CONTINOUS)
			continous_battle_notification_list.Add(newNotify);
		else
		{
			// Only ordinary notifications raise the max id and trigger a save; the other two lists
			// live in memory only.
			if(newNotify.GetId() > max_recv_notifi_id)
				max_recv_notifi_id = (int)newNotify.GetId();
			
			old_notification_list.Add(newNotify);
			SaveData(2);
		}
	}
	
	public static List<NotificationItemV2> GetAllNotifications()
	{
		// Returns a new list ordered as battle reminders, then new_notification_list, then
		// old_notification_list; changing the result does not change the stored lists.
		List<NotificationItemV2> concat_notification_list = new List<NotificationItemV2>();
		concat_notification_list.AddRange(continous_battle_notification_list);
		concat_notification_list.AddRange(new_notification_list);
		concat_notification_list.AddRange(old_notification_list);
		
		return concat_notification_list;
	}
	
	public static void RemoveNotification(byte notifationType, int uid)
	{
		NotificationItemV2 notifi = FindNotification(notifationType, uid);
		// Returns quietly when nothing matches; only a removal from the ordinary list is saved.
		if(notifi == null) return;
		if(notifi.GetMessageType() == QueryNotificationListReadPacket.NOTIFICATION_TYPE_CONFIDANT_COSTUME)
			new_notification_list.Remove(notifi);
		else if(notifi.GetMessageType() == QueryNotificationListReadPacket.NOTIFICATION_TYPE_PVP_BATTLE_CONTINOUS)
			continous_battle_notification_list.Remove(notifi);
		else
		{
			old_notification_list.Remove(notifi);
			SaveData(2);
		}
	}
	
	public static NotificationItemV2 FindNotification(byte _type, int _uid)
	{
		// For the two special types only the id is compared, within that type's own list. Any
		// other type searches old_notification_list and must match both type and id.
		if(_type == QueryNotificationListReadPacket.NOTIFICATION_TYPE_CONFIDANT_COSTUME)
		{
			for(int i=0; i < new_notification_list.Count; i++)
				if(new_notification_list[i].GetId() == _uid)
					return new_notification_list[i];
		}
		else if(_type == QueryNotificationListReadPacket.NOTIFICATION_TYPE_PVP_BATTLE_CONTINOUS)
		{
			for(int i=0; i < continous_battle_notification_list.Count; i++)
				if(continous_battle_notification_list[i].GetId() == _uid)
					return continous_battle_notification_list[i];
		}
		else
		{
			for(int i=0; i < old_notification_list.Count; i++)
				if(old_notification_list[i].GetMessageType() == _type)
					if(old_notification_list[i].GetId() == _uid)
						return old_notification_list[i];
		}
		return null;
	}
	
	public static int GetMaxReceivedNotifId()
	{
		return max_recv_notifi_id;
	}
	
	static private void LoadNotificationList(string[] NotificationStringData)
	{
		// The stride comes from NotificationItemV2.DefaultMessageType, and seven fields are read
		// per record in the order ToNotificationStringArray writes them: id, type, sender,
		// timestamp, extra data, text, new flag.
		int data_count = NotificationItemV2.DefaultMessageType;
		NotificationItemV2 notification = null;
		int total_lenth = NotificationStringData.Length / data_count;
		for(int i=0; i < total_lenth; i++)
		{
			// The id is parsed as a 64-bit value and then cast to int.
			notification = new NotificationItemV2( (int)System.Convert.ToInt64(NotificationStringData[i * data_count + 0]) , System.Convert.ToByte(NotificationStringData[i * data_count + 1]) );
			notification.SetSenderId(System.Convert.ToInt32(NotificationStringData[i * data_count + 2]));
			notification.SetTimestamp(System.Convert.ToInt32(NotificationStringData[i * data_count + 3]));
			notification.SetExtraData(System.Convert.ToInt32(NotificationStringData[i * data_count + 4]));
			notification.SetText(NotificationStringData[i * data_count + 5]);
			// Only the exact string "true" marks a notification as new.
			notification.SetIsNew(NotificationStringData[i * data_count + 6] == "true" ? true : false);
			
			old_notification_list.Add(notification);
		}
	}
	
	public static string[] ToNotificationStringArray(List<NotificationItemV2> src)
	{
		List<string> result = new List<string>();
		for (int i = 0; i < src.Count; i++)
		{
			// Costume-type entries are skipped; each saved notification adds seven strings.
			if(src[i].GetMessageType() == QueryNotificationListReadPacket.NOTIFICATION_TYPE_CONFIDANT_COSTUME)
				continue;
			result.Add(string.Concat(src[i].GetId()));
			result.Add(string.Concat(src[i].GetMessageType()));
			result.Add(string.Concat(src[i].GetSenderId()));
			result.Add(string.Concat(src[i].GetTimestamp()));
			result.Add(string.Concat(src[i].GetExtraData()));
			result.Add(System.Convert.ToString(src[i].GetText()));
			result.Add(string.Concat(src[i].GetIsNew() ? "true" : "false"));
		}
		return result.ToArray();
	}
	
	public static int CountFlaggedFriends()
	{
		int cnt = 0;
		// Counts friends whose new flag is set.
		for(int i=0; i < current_friend_list.Count; i++)
			if(current_friend_list[i].GetIsNew()) cnt++;
		return cnt;
	}
	
	public static int CountUnreadNotifications()
	{
		int i, cnt = 0;
		// Covers the ordinary and costume lists; battle reminders are counted separately by
		// CountUnreadReminders.
		for(i = 0; i < old_notification_list.Count; i++)
			if(old_notification_list[i].GetIsNew()) cnt++;
		for(i = 0; i < new_notification_list.Count; i++)
			if(new_notification_list[i].GetIsNew()) cnt++;
		return cnt;
	}
	
	public static int CountUnreadReminders()
	{
		int i, cnt = 0;
		for(i = 0; i < continous_battle_notification_list.Count; i++)
			if(continous_battle_notification_list[i].GetIsNew()) cnt++;
		return cnt;
	}
	
	public static void ClearFriendFlag(FriendItemV2 readItem)
	{
		// Matches by player id and clears the flag on each match, then saves even when nothing
		// matched.
		for(int i=0; i < current_friend_list.Count; i++)
			if(current_friend_list[i].GetPlayerId() == readItem.GetPlayerId())
				current_friend_list[i].SetIsNew(false);
		SaveData(1);
	}
	
	public static void ClearNotificationFlag(NotificationItemV2 readItem)
	{
		// Searches only old_notification_list and matches by id alone, whatever the type, then
		// saves either way.
		for(int i=0; i < old_notification_list.Count; i++)
			if(old_notification_list[i].GetId() == readItem.GetId())
				old_notification_list[i].SetIsNew(false);
		SaveData(2);
	}
	
	public static void RefreshFriendStatus(int uid)
	{
		// A uid can be both a friend and a community member, and both records are updated. No
		// timestamp is written while a replay is running.
		FriendItemV2 friend_data = FindFriend(uid);
		MemberItem member_data = CommunityGeneralLogic.FindMember(uid);
		
		if(friend_data != null)
		{
			if(!MonoBasicLevel.levelManager.IsReplaying())
			{
				friend_data.SetLastFightTime(GlobalVars.GetUnixTimeNow());
				SaveData(1);
			}
		}
		
		if(member_data != null)
		{
			if(!MonoBasicLevel.levelManager.IsReplaying())
			{
				// PvP levels update the member's last PvP time; every other level type updates the
				// last assist time.
				if(MonoBasicLevel.levelManager.GetLevelType() == MapGeneralLogicDataV2.LEVEL_TYPE_PVP)
					member_data.SetLastPvPTime(GlobalVars.GetUnixTimeNow());
				else
					member_data.SetLastAssistTime(GlobalVars.GetUnixTimeNow());
				CommunityGeneralLogic.SaveMembers();
			}
		}
		
		// A uid that is neither friend nor member is removed from mini_friend_list. If fewer than
		// three entries remain, a GetAssistantMetaWritePacket is sent before the rest is
		// re-sorted.
		if(friend_data == null && member_data == null)
		{
			for(int i=0; i < mini_friend_list.Count; i++)
			{
				if(mini_friend_list[i].GetPlayerId() == uid)
				{
					mini_friend_list.RemoveAt(i);
					break;
				}
			}
			if(mini_friend_list.Count < 3)
			{
				GetAssistantMetaWritePacket packet = new GetAssistantMetaWritePacket();
				MonoNetworkManagerV2.GetInstance().SendPack(packet);
			}
			mini_friend_list.Sort(CompareByRankThenDistance);
		}
	}
	
	public static void RecordCostumePvP(int uid)
	{
		// The fight counts only when uid belongs to the first friend whose established flag is
		// set. The count becomes today's value plus one, so it restarts at 1 on a new UTC day, and
		// the time is stamped with now.
		FriendItemV2 friend_data = FindFirstFlaggedFriend();
		
		if(friend_data != null)
		{
			if(uid == friend_data.GetPlayerId())
			{
				GameDataStore.GetInstance().SetInt("CurrentCostumeServerPvPTimes", GetCostumeServerPvPTime() + 1);
				GameDataStore.GetInstance().SetInt("LastCostumeServerPvPTime", GlobalVars.GetUnixTimeNow());
				GameDataStore.GetInstance().Save();
			}
		}
	}
		
	public static void SetPageIndex(short packTimes)
	{
		friend_left_talking_pack_times = packTimes;
	}
	
	public static short GetPageIndex()
	{
		return friend_left_talking_pack_times;
	}
	
	public static string GetEncodedUid()
	{
		return ParseUID2EncodedID.parse_10_34(PlayerGeneralLogicV2.GetUserId()	, true);
	}
	
	public static void SetPendingCount(int packTimes)
	{
		friend_left_talking_pack_time_ms = packTimes;
	}
	
	public static int GetPendingCount()
	{
		return friend_left_talking_pack_time_ms;
	}
	
	private static bool IsFriendQueryTimeout()
	{
		// Only the presence of the key matters, not its value. ClearStoredKeys removes it, which
		// returns AddFriend and ReplaceFriends to their pre-sync rules.
		return GameDataStore.GetInstance().HasKey("HasSyncedFriendData");
	}
	
	private static void MarkFriendDataSynced()
	{
		// The value is not flushed here; the SaveData(1) call in ReplaceFriends saves it.
		GameDataStore.GetInstance().SetInt("HasSyncedFriendData", 1);
	}
	
	public static void SetExtraFriends(List<FriendItemV2> newFriends)
	{
		recommend_friend_list = newFriends;
	}
	
	public static List<FriendItemV2> GetExtraFriends()
	{
		return recommend_friend_list;
	}
	
	public static void SetReadyCount(int servertime)
	{
		query_assist_server_pvp_time = servertime;
	}
	
	public static bool HasReadyItems()
	{
		// True for any positive value passed to SetReadyCount; 0 or a negative value gives false.
		return query_assist_server_pvp_time > 0;
	}
	
	// Check if reaching pvp time limit on today.
	public static bool CanClaimCostumePvP()
	{
		// Example: with a limit of 3, a count of 2 returns true and a count of 3 returns false.
		int cnt = GetCostumeServerPvPTime();
		
		return cnt < MiscData.GetQueryAssistPvPTimeLimit();
	}
	
	private static int GetCostumeServerPvPTime()
	{
		int cnt = 0;
		// The stored count is returned only if the last fight was at or after the start of the
		// current UTC day; otherwise the result is 0. This resets the count daily without deleting
		// the key.
		if(GameDataStore.GetInstance().HasKey("LastCostumeServerPvPTime"))
		{
			int lastCostumeServerPvPTime = GameDataStore.GetInstance().GetInt("LastCostumeServerPvPTime");
			
			if(lastCostumeServerPvPTime >= GlobalVars.GetUtcDayStartUnixTime())
				cnt = GameDataStore.GetInstance().GetInt("CurrentCostumeServerPvPTimes");
		}
		return cnt;
	}
}
