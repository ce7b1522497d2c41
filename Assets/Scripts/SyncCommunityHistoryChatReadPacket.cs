/*
 * Incoming community chat history: a byte count, then all sender ids, then all contents as
 * variable-length strings. On every call, GetMessages pairs the two arrays by index into new
 * ChatMsg objects of the community player kind.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SyncCommunityHistoryChatReadPacket : BaseNormalPacket
{
	private byte _count;

	private int[] _senderIds;

	private VAR_DATA_STRING[] _contents;

	public SyncCommunityHistoryChatReadPacket()
		: base(CommandType.CommandCode156)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_count = stream.Read(_count);
		_senderIds = new int[_count];
		for (int i = 0; i < _count; i++)
		{
			_senderIds[i] = stream.Read(_senderIds[i]);
		}
		_contents = new VAR_DATA_STRING[_count];
		for (int i = 0; i < _count; i++)
		{
			_contents[i] = stream.Read(new VAR_DATA_STRING());
		}
	}

	/// <summary>
	/// The last lines of the community room, oldest first.
	/// </summary>
	public virtual List<ChatMsg> GetMessages()
	{
		// A new list is built on each call, so callers may change it without affecting the packet.
		List<ChatMsg> messages = new List<ChatMsg>();
		for (int i = 0; i < _count; i++)
		{
			messages.Add(new ChatMsg(ChatMsg.CommunityPlayerKind, _senderIds[i], ToText(_contents[i])));
		}
		return messages;
	}
}
