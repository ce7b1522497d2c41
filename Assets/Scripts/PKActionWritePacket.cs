/*
 * Sends a request naming a target user by a 64-bit ID. Deserialize throws, so the packet is only
 * written.
 */
using System;

[Serializable]
public class PKActionWritePacket : BaseNormalPacket
{
	private long _uToUserId;

	public PKActionWritePacket(long targetID)
		: base(CommandType.CommandCode4113)
	{
		_uToUserId = targetID;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_uToUserId);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
