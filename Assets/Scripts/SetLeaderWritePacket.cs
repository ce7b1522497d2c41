/*
 * Sends the member id given at construction as its only field; reading this packet throws.
 */
using System;

[Serializable]
public class SetLeaderWritePacket : BaseNormalPacket
{
	private int _memberId;

	public SetLeaderWritePacket(int memberId)
		: base(CommandType.CommandCode121)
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
