/*
 * Send-only packet for command 115 that writes the member id given to its constructor.
 * Deserializing it throws an invalid-state exception.
 */
using System;

[Serializable]
public class FireCommunityWritePacket : BaseNormalPacket
{
	private int _memberId;

	public FireCommunityWritePacket(int memberId)
		: base(CommandType.CommandCode115)
	{
		_memberId = memberId;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_memberId);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
