using System;

/// <summary>
/// Room 0 lets the server pick a room.
/// </summary>
[Serializable]
public class JoinChatRoomWritePacket : BaseNormalPacket
{
	private int _roomId;

	public JoinChatRoomWritePacket(int roomId)
		: base(CommandType.CommandCode80)
	{
		_roomId = roomId;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_roomId);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
