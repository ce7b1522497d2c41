/*
 * Reads the server's answer to a chat room join: a result byte, then the room id.
 */
using System;

[Serializable]
public class JoinChatRoomReadPacket : BaseNormalPacket
{
	private byte _result;

	private int _roomId;

	public JoinChatRoomReadPacket()
		: base(CommandType.CommandCode81)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		// The read order has to match the sent layout. The byte comes before the int, and swapping
		// them would misread both values.
		_result = stream.Read(_result);
		_roomId = stream.Read(_roomId);
	}

	public virtual byte GetResult()
	{
		return _result;
	}

	public virtual int GetRoomId()
	{
		return _roomId;
	}
}
