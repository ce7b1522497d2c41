/*
 * Outgoing request holding one count byte; Deserialize throws.
 */
using System;

[Serializable]
public class QueryPlayDataWritePacket : BaseNormalPacket
{
	private byte _count;

	public QueryPlayDataWritePacket(int count)
		: base(CommandType.CommandCode56)
	{
		// The cast keeps the low eight bits: 300 is sent as 44.
		_count = (byte)count;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_count);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
