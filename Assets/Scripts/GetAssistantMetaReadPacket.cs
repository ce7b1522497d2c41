/*
 * Reads a one-byte count and then that many player records. The records are parsed by
 * GetPlayerMetaReadPacket.ReadFriend, so they share its layout, and there are at most 255 of them.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The players offered as assistants, each in the friend record form.
/// </summary>
[Serializable]
public class GetAssistantMetaReadPacket : BaseNormalPacket
{
	private byte _count;

	private List<FriendItemV2> _assistants;

	public GetAssistantMetaReadPacket()
		: base(CommandType.CommandCode70)
	{
	}

	public override void Deserialize(ReadStream stream)
	{
		// The count must be read before the records, because it alone sets how many follow.
		_count = stream.Read(_count);
		_assistants = new List<FriendItemV2>();
		for (int i = 0; i < _count; i++)
		{
			_assistants.Add(GetPlayerMetaReadPacket.ReadFriend(stream));
		}
	}

	public virtual int GetCount()
	{
		return _count;
	}

	public virtual List<FriendItemV2> GetAssistants()
	{
		return _assistants;
	}
}
