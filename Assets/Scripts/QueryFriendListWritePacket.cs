/*
 * Sends a friend list request with no body. Deserialize throws because the packet is only written.
 */
using System;

[Serializable]
public class QueryFriendListWritePacket : BaseNormalPacket
{
	public QueryFriendListWritePacket()
		: base(CommandType.CommandCode39)
	{
	}

	public override void Serialize(WriteStream stream)
	{
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
