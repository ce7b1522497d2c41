/*
 * Send-only packet for command 25 that writes the key converted by ToData with 32. Reading it
 * throws.
 */
using System;

[Serializable]
public class ExchangeKeyWritePacket : BaseNormalPacket
{
	private DATA_STRING _key;

	public ExchangeKeyWritePacket(string key)
		: base(CommandType.CommandCode25)
	{
		_key = ToData(key, 32);
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_key);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
