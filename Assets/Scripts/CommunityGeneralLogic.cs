using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's community state: the own community and its members, the ranking lists the server
/// sent, the badges, the community level progress and the join flags.
/// </summary>
[Serializable]
public class CommunityGeneralLogic
{
	// Ranking types, as sent in GetCommunityRankListWritePacket and read back.
	[NonSerialized]
	public static int RankTypeLevel = 1;
	[NonSerialized]
	public static int RankTypeWeekly = 2;
	[NonSerialized]
	public static int RankTypeLevelFinish = 3;
	[NonSerialized]
	public static int RankTypeMemberProgress = 4;

	// The same four pages under the names the rank page, its menu bar and its frames use.
	[NonSerialized]
	public static int REAL_TIME_RANK_TYPE = RankTypeLevel;
	[NonSerialized]
	public static int TOTAL_RANK_TYPE = RankTypeWeekly;
	[NonSerialized]
	public static int FINISH_RANK_TYPE = RankTypeLevelFinish;
	[NonSerialized]
	public static int MEMBER_PROGRESS_TYPE = RankTypeMemberProgress;
	[NonSerialized]
	public static int RankTypeAll = RankTypeLevel;
	[NonSerialized]
	public static int RankTypeLocal = RankTypeWeekly;
	[NonSerialized]
	public static int RankTypeMine = RankTypeWeekly;
	[NonSerialized]
	public static int RankTypeCommunityLevel = RankTypeLevelFinish;
	[NonSerialized]
	public static int RankTypeFinishLevel = RankTypeLevelFinish;
	[NonSerialized]
	public static int RankTypeMyCommunity = RankTypeMemberProgress;

	/// <summary>Members are kept for one planet only, the default one.</summary>
	[NonSerialized]
	public static int defaultPlanetID;

	/// <summary>The community whose member progress the rank page shows; 0 is the own one.</summary>
	[NonSerialized]
	public static int CURRENT_COMMUNITY_ID;

	/// <summary>Set while leaving the community chat, so the next community sync rejoins it.</summary>
	[NonSerialized]
	public static bool PendingChatRejoin;

	[NonSerialized]
	private static string MemberIdsKey = "CommunityMemberIds";
	[NonSerialized]
	private static string MemberSaveTimeKey = "CommunityMemberSaveTime";

	[NonSerialized]
	private static CommunityItem _myCommunity;
	[NonSerialized]
	private static List<CommunityItem> _suggestedCommunities;
	[NonSerialized]
	private static List<CommunityItem> _levelRankList;
	[NonSerialized]
	private static List<CommunityItem> _weeklyRankList;
	[NonSerialized]
	private static List<CommunityItem> _levelFinishRankList;
	[NonSerialized]
	private static List<BadgeItem> _badges;
	[NonSerialized]
	private static List<int> _badgeLevels;
	[NonSerialized]
	private static int _finishStage;
	[NonSerialized]
	private static int _selfFinishRank;
	[NonSerialized]
	private static int _communityLevelIndex;
	[NonSerialized]
	private static int _communityLevelHard;
	[NonSerialized]
	private static bool _joinPending;
	[NonSerialized]
	private static int _currentClickCommunityId;

	/// <summary>
	/// Clears the state of a previous login.
	/// </summary>
	public static void Init()
	{
		CommunityGeneralLogicData.LoadGuildData();
		_myCommunity = null;
		_suggestedCommunities = null;
		_levelRankList = null;
		_weeklyRankList = null;
		_levelFinishRankList = null;
		_badges = new List<BadgeItem>();
		_badgeLevels = new List<int>();
		_finishStage = 0;
		_selfFinishRank = 0;
		_communityLevelIndex = 0;
		_communityLevelHard = 0;
		_joinPending = false;
		_currentClickCommunityId = 0;
		CURRENT_COMMUNITY_ID = 0;
		PendingChatRejoin = false;
	}

	public static void SetMyCommunity(CommunityItem community)
	{
		_myCommunity = community;
		if (community != null)
		{
			_joinPending = false;
		}
	}

	public static CommunityItem GetMyCommunity() => _myCommunity;
	public static CommunityItem GetSelfCommunityItem() => _myCommunity;
	public static CommunityItem qxj() => _myCommunity;
	public static object GetCommunity() => _myCommunity;

	/// <summary>0 while the player has no community.</summary>
	public static int GetMyCommunityId() => _myCommunity == null ? 0 : _myCommunity.GetId();
	public static int GetCommunityId() => GetMyCommunityId();
	public static bool HasCommunity() => GetMyCommunityId() != 0;
	public static bool hasOneCommunity() => HasCommunity();

	/// <summary>True when a join must be refused: the player is already in a community.</summary>
	public static bool IsJoinRefused() => HasCommunity();

	public static bool IsJoinPending() => _joinPending;
	public static void SetJoinPending() => _joinPending = true;
	public static void ForceResetCommunityStatus() => _joinPending = false;

	public static List<MemberItem> getCommunityMembers(int planetId)
	{
		if (_myCommunity == null || planetId != defaultPlanetID)
		{
			return new List<MemberItem>();
		}
		return _myCommunity.GetMembers();
	}

	/// <summary>The member of the own community with the given user id, or null.</summary>
	public static MemberItem FindMember(int uid)
	{
		List<MemberItem> members = getCommunityMembers(defaultPlanetID);
		for (int i = 0; i < members.Count; i++)
		{
			if (members[i].GetPlayerId() == uid)
			{
				return members[i];
			}
		}
		return null;
	}

	public static MemberItem GetMember(int uid) => FindMember(uid);
	public static MemberItem jxt(int uid) => FindMember(uid);

	/// <summary>Remembers the community last opened from a rank list or a member's detail.</summary>
	public static void qxo(int communityId) => _currentClickCommunityId = communityId;

	public static int GetCurrentClickCommunityId() => _currentClickCommunityId;

	/// <summary>
	/// Stores the member list after a member's last PvP or assist time changed: the member ids and
	/// the time of saving.
	/// </summary>
	public static void SaveMembers()
	{
		List<MemberItem> members = getCommunityMembers(defaultPlanetID);
		int[] ids = new int[members.Count];
		for (int i = 0; i < members.Count; i++)
		{
			ids[i] = members[i].GetPlayerId();
		}
		PlayerPrefsX.SetIntArray(MemberIdsKey, ids);
		PlayerPrefs.SetInt(MemberSaveTimeKey, GlobalVars.GetUnixTimeNow());
	}

	/// <summary>The badge the player fights with in a level: the own community's, 0 without one.</summary>
	public static int qxm() => GetMyBadgeId();

	/// <summary>The level of that badge, 0 without a community.</summary>
	public static int jxv() => _myCommunity != null ? _myCommunity.GetBadgeLevel() : 0;

	/// <summary>The own members sorted by level progress, highest first.</summary>
	public static List<MemberItem> GetMemberProgressRankListByCommunityId(int communityId)
	{
		List<MemberItem> list = new List<MemberItem>(getCommunityMembers(defaultPlanetID));
		if (communityId != 0 && communityId != GetMyCommunityId())
		{
			list.Clear();
		}
		list.Sort((a, b) => b.GetProgressNum().CompareTo(a.GetProgressNum()));
		return list;
	}

	/// <summary>Join requests waiting for the leader of the own community.</summary>
	public static int CountPendingRequests() => _myCommunity == null ? 0 : _myCommunity.GetRequestCount();

	public static int GetUserCommunityRequestCount() => CountPendingRequests();

	public static void SetSuggestedCommunities(List<CommunityItem> communities) => _suggestedCommunities = communities;
	public static List<CommunityItem> GetCommunityList() => _suggestedCommunities;
	public static bool IsCommunityListFetched() => _suggestedCommunities != null;

	public static void SetLevelRankList(List<CommunityItem> list) => _levelRankList = list;
	public static void SetLevelRankList(List<int> badgeLevels) => _badgeLevels = badgeLevels;
	public static List<CommunityItem> GetCommunityRankList() => _levelRankList;
	public static bool IsCommunityRankListFetched() => _levelRankList != null;

	public static void SetWeeklyRankList(List<CommunityItem> list) => _weeklyRankList = list;
	public static void SetWeeklyRankList(int selfRank) => _selfFinishRank = selfRank;
	public static List<CommunityItem> GetGetCommunityWeekTotalGoldRankList() => _weeklyRankList;
	public static bool IsCommunityWeekTotalGoldRankListFetched() => _weeklyRankList != null;

	public static void SetLevelFinishRankList(List<CommunityItem> list) => _levelFinishRankList = list;
	public static void SetLevelFinishRankList(int stage) => _finishStage = stage;
	public static List<CommunityItem> GetCommunityFinishRankList() => _levelFinishRankList;
	public static bool IsCommunityFinishTotalRankFetched() => _levelFinishRankList != null;

	/// <summary>The own community's place in the finish ranking, as the server sent it.</summary>
	public static int GetCommunityFinishTotalRankAverageNum() => _selfFinishRank;

	public static void SetBadges(List<BadgeItem> badges) => _badges = badges;
	public static List<BadgeItem> GetBadges() => _badges;

	/// <summary>The badge of the own community, 0 without a community.</summary>
	public static int GetMyBadgeId() => _myCommunity != null ? _myCommunity.GetBadgeId() : 0;

	public static int GetCommunityLevelIndex() => _communityLevelIndex;
	public static void SetCommunityLevelIndex(int index) => _communityLevelIndex = index;
	public static int jye() => _communityLevelIndex;
	public static int GetCommunityLevelHard() => _communityLevelHard;
	public static void SetCommunityLevelHard(int hard) => _communityLevelHard = hard;

	/// <summary>The hard community map uses the category-two frames.</summary>
	public static int GetCommunityMapType() => _communityLevelHard != 0 ? CommunityGeneralLogicData.CategoryTwoId : CommunityGeneralLogicData.CategoryOneId;
}
