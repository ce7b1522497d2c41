/*
 * Sends a request with an empty body under its command code. Deserialize throws.
 */
using System;

[Serializable]
public class QueryEggMachineTxtWritePacket : BaseNormalPacket
{
	public QueryEggMachineTxtWritePacket()
		: base(CommandType.CommandCode89)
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
