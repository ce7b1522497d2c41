using System;
using System.Collections.Generic;

/// <summary>
/// Mode 0 is the friend list, 1 a single player looked up, 2 extra players.
/// Each player: id, nickname, level, vip level, friend since, last login, last fight, best
/// infinite-level points, community name, emblem, then the equipped slots with their skills.
/// </summary>
[Serializable]
public class GetPlayerMetaReadPacket : BaseNormalPacket
{
	private byte _mode;

	private byte _count;

	private List<FriendItemV2> _friends;

	public GetPlayerMetaReadPacket()
		: base(CommandType.CommandCode42)
	{
	}

	public override void Deserialize(ReadStream stream)
	{
		_mode = stream.Read(_mode);
		_count = stream.Read(_count);
		_friends = new List<FriendItemV2>();
		for (int i = 0; i < _count; i++)
		{
			_friends.Add(ReadFriend(stream));
		}
	}

	public virtual int GetMode()
	{
		return _mode;
	}

	public virtual int GetCount()
	{
		return _count;
	}

	public virtual List<FriendItemV2> GetFriends()
	{
		return _friends;
	}

	/// <summary>
	/// One player record, as the friend packets carry it.
	/// </summary>
	public static FriendItemV2 ReadFriend(ReadStream stream)
	{
		FriendItemV2 friend = new FriendItemV2(stream.Read(0));
		friend.SetPlayerNickName(ToText(stream.Read(new DATA_STRING(NICKNAME_MAX_LEN))));
		friend.SetLevel(stream.Read((short)0));
		friend.SetVipLevel(stream.Read((byte)0));
		friend.SetEstablishedTime(stream.Read(0));
		friend.SetLastLoginTime(stream.Read(0));
		friend.SetLastFightTime(stream.Read(0));
		friend.SetMaxInfiniteLevelPoint(stream.Read(0));
		friend.SetSocietyName(ToText(stream.Read(new DATA_STRING(NICKNAME_MAX_LEN))));
		friend.SetEmblemMid(stream.Read(0));
		byte slotCount = stream.Read((byte)0);
		for (int slot = 0; slot < slotCount; slot++)
		{
			int itemId = stream.Read(0);
			short level = stream.Read((short)0);
			byte star = stream.Read((byte)0);
			byte skillCount = stream.Read((byte)0, (short)FriendItemV2.SkillSlotCount);
			int[] skillIds = new int[skillCount];
			byte[] skillLevels = new byte[skillCount];
			for (int k = 0; k < skillCount; k++)
			{
				skillIds[k] = stream.Read(0);
				skillLevels[k] = stream.Read((byte)0);
			}
			friend.SetEquipedItem(slot, itemId, level, star, skillCount, skillIds, skillLevels);
		}
		return friend;
	}

	[NonSerialized]
	public static int NICKNAME_MAX_LEN = 25;
}
