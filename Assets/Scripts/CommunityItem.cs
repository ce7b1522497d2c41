using System;
using System.Collections.Generic;

/// <summary>
/// A guild as the server sends it: name, declaration, level and experience, badge, who may join,
/// its members and its places in the rankings. The limits of its level come from
/// CommunityGeneralLogicData, whose tables are indexed by guild level.
/// </summary>
[Serializable]
public class CommunityItem
{
	private string _name;

	private int _id;

	private string _declaration;

	private int _level;

	private int _badgeId;

	private int _badgeLevel;

	private int _permissionType;

	private int _memberCount;

	private int _contributionPoint;

	private int _currentExp;

	private int _rank;

	private int _finishLevelRank;

	private int _finishLevelTime;

	private bool _hasDailyBonus;

	private int _requestCount;

	private List<MemberItem> _members;

	public CommunityItem(string name, int id, string declaration, int level, int badgeId, int badgeLevel, int permissionType, int memberCount, int contributionPoint, int currentExp, int rank, int finishLevelRank, int finishLevelTime)
	{
		_name = name;
		_id = id;
		_declaration = declaration;
		_level = level;
		_badgeId = badgeId;
		_badgeLevel = badgeLevel;
		_permissionType = permissionType;
		_memberCount = memberCount;
		_contributionPoint = contributionPoint;
		_currentExp = currentExp;
		_rank = rank;
		_finishLevelRank = finishLevelRank;
		_finishLevelTime = finishLevelTime;
		_hasDailyBonus = false;
		_requestCount = 0;
		_members = new List<MemberItem>();
	}

	/// <summary>
	/// Takes every value of other, so references to this item stay valid after a sync.
	/// hasDailyBonus tells whether today's guild bonus can still be claimed.
	/// </summary>
	public virtual void CopyFrom(CommunityItem other, bool hasDailyBonus)
	{
		_name = other._name;
		_id = other._id;
		_declaration = other._declaration;
		_level = other._level;
		_badgeId = other._badgeId;
		_badgeLevel = other._badgeLevel;
		_permissionType = other._permissionType;
		_memberCount = other._memberCount;
		_contributionPoint = other._contributionPoint;
		_currentExp = other._currentExp;
		_rank = other._rank;
		_finishLevelRank = other._finishLevelRank;
		_finishLevelTime = other._finishLevelTime;
		_requestCount = other._requestCount;
		_members = other._members;
		_hasDailyBonus = hasDailyBonus;
	}

	public virtual int GetId() { return _id; }

	public virtual string GetName() { return _name; }

	public virtual string GetDeclaration() { return _declaration; }

	public virtual int GetLevel() { return _level; }

	public virtual int GetBadgeId() { return _badgeId; }

	public virtual int GetBadgeLevel() { return _badgeLevel; }

	public virtual void SetBadgeLevel(int badgeLevel) { _badgeLevel = badgeLevel; }

	public virtual int GetPermissionType() { return _permissionType; }

	public virtual int GetMemberCount() { return _memberCount; }

	public virtual int GetContributionPoint() { return _contributionPoint; }

	public virtual int GetCurrentExp() { return _currentExp; }

	public virtual int GetRank() { return _rank; }

	public virtual int GetFinishLevelRank() { return _finishLevelRank; }

	public virtual int GetFinishLevelTime() { return _finishLevelTime; }

	public virtual bool HasDailyBonus() { return _hasDailyBonus; }

	public virtual int GetRequestCount() { return _requestCount; }

	public virtual void SetRequestCount(int requestCount) { _requestCount = requestCount; }

	public virtual List<MemberItem> GetMembers() { return _members; }

	public virtual void SetMembers(List<MemberItem> members)
	{
		_members = members;
		_memberCount = members.Count;
	}

	/// <summary>
	/// The experience the guild needs to reach its next level.
	/// </summary>
	public virtual int GetLevelBonus() { return CommunityGeneralLogicData.GuildGrades[_level]; }

	/// <summary>
	/// How many members a guild of this level may have.
	/// </summary>
	public virtual int GetMaxMemberCount() { return CommunityGeneralLogicData.GuildMaxMembers[_level]; }

	/// <summary>
	/// The category of the guild's level; the daily bonus is offered to the default category.
	/// </summary>
	public virtual int GetLevelMemberLimit() { return CommunityGeneralLogicData.GuildCategories[_level]; }

	/// <summary>
	/// The amount of the daily bonus at the guild's level.
	/// </summary>
	public virtual int GetDailyBonusRemaining() { return CommunityGeneralLogicData.GuildRewardAmounts[_level]; }

	/// <summary>
	/// The place of the member with the given uid; someone not in the list counts as a plain member.
	/// </summary>
	public virtual int GetMemberRoleById(int uid)
	{
		for (int i = 0; i < _members.Count; i++)
		{
			if (_members[i].GetPlayerId() == uid)
				return _members[i].GetPosition();
		}
		return CommunityGeneralLogicData.ThirdTypeId;
	}

	/// <summary>
	/// How many elders the guild has.
	/// </summary>
	public virtual int CountMatchingMembers()
	{
		int count = 0;
		for (int i = 0; i < _members.Count; i++)
		{
			if (_members[i].GetPosition() == CommunityGeneralLogicData.SecondTypeId)
				count++;
		}
		return count;
	}
}
