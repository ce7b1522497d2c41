/*
 * Incoming friend list: Deserialize reads a byte count, then reads that many friend records with
 * GetPlayerMetaReadPacket.ReadFriend, so each record follows that reader's format.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SyncAdditionalFriendReadPacket : BaseNormalPacket
{
	private byte _count;

	private List<FriendItemV2> _friends;

	public SyncAdditionalFriendReadPacket()
		: base(CommandType.CommandCode165)
	{
	}

	public override void Deserialize(ReadStream stream)
	{
		_count = stream.Read(_count);
		_friends = new List<FriendItemV2>();
		for (int i = 0; i < _count; i++)
		{
			_friends.Add(GetPlayerMetaReadPacket.ReadFriend(stream));
		}
	}

	public virtual List<FriendItemV2> GetFriends()
	{
		return _friends;
	}
}
