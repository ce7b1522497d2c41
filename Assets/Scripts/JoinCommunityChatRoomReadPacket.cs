/*
 * Reads one result byte that answers a community chat room join. The packet is only read; writing
 * it throws.
 */
using System;

[Serializable]
public class JoinCommunityChatRoomReadPacket : BaseNormalPacket
{
	private byte _result;

	public JoinCommunityChatRoomReadPacket()
		: base(CommandType.CommandCode129)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_result = stream.Read(_result);
	}

	public virtual byte GetResult()
	{
		return _result;
	}
}
