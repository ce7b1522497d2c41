using System;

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
	/// member count, contribution, experience, rank, level-finish rank and level-finish time.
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
		return new CommunityItem(name, id, declaration, level, badgeId, badgeLevel, permissionType, memberCount, contribution, exp, rank, finishLevelRank, finishLevelTime);
	}
}
