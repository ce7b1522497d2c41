using System;
using System.Collections.Generic;

/// <summary>
/// On success the community record follows the result.
/// </summary>
[Serializable]
public class SearchCommunityReadPacket : BaseNormalPacket
{
	private byte _result;

	private CommunityItem _community;

	public SearchCommunityReadPacket()
		: base(CommandType.CommandCode111)
	{
	}

	public override void Deserialize(ReadStream stream)
	{
		_result = stream.Read(_result);
		if (_result == ResultSuccess)
		{
			_community = ReadCommunity(stream);
		}
	}

	public virtual int GetResult()
	{
		return _result;
	}

	public virtual CommunityItem GetCommunity()
	{
		return _community;
	}

	[NonSerialized]
	public static int ResultSuccess = 0;

	[NonSerialized]
	public static int ResultNotExist = 1;

	[NonSerialized]
	public static int ResultNoPermission = 2;

	[NonSerialized]
	public static int ResultUnknown = 3;

	/// <summary>
	/// One community record: name, id, declaration, level, badge, badge level, join permission,
	/// member count, contribution, experience, rank, level-finish rank and level-finish time, then the
	/// pending join requests and the members (id, nickname, level, icon, vip level, position, power,
	/// progress, current level and last active time).
	/// </summary>
	public static CommunityItem ReadCommunity(ReadStream stream)
	{
		string name = ToText(stream.Read(new DATA_STRING(24)));
		int id = stream.Read(0);
		string declaration = ToText(stream.Read(new DATA_STRING(140)));
		int level = stream.Read((short)0);
		int badgeId = stream.Read((short)0);
		int badgeLevel = stream.Read((byte)0);
		int permissionType = stream.Read((byte)0);
		int memberCount = stream.Read((byte)0);
		int contribution = stream.Read(0);
		int exp = stream.Read(0);
		int rank = stream.Read(0);
		int finishLevelRank = stream.Read(0);
		int finishLevelTime = stream.Read(0);
		CommunityItem community = new CommunityItem(name, id, declaration, level, badgeId, badgeLevel, permissionType, memberCount, contribution, exp, rank, finishLevelRank, finishLevelTime);
		community.SetRequestCount(stream.Read((short)0));
		List<MemberItem> members = new List<MemberItem>();
		byte count = stream.Read((byte)0);
		for (int i = 0; i < count; i++)
		{
			int playerId = stream.Read(0);
			string nickName = ToText(stream.Read(new DATA_STRING(GetPlayerMetaReadPacket.NICKNAME_MAX_LEN)));
			int memberLevel = stream.Read((short)0);
			int iconId = stream.Read(0);
			int vipLevel = stream.Read((byte)0);
			int position = stream.Read((byte)0);
			int power = stream.Read(0);
			int progressNum = stream.Read(0);
			int currentLevelId = stream.Read(0);
			int lastActiveTime = stream.Read(0);
			members.Add(new MemberItem(playerId, nickName, memberLevel, iconId, vipLevel, position, power, progressNum, currentLevelId, lastActiveTime));
		}
		community.SetMembers(members);
		return community;
	}
}
