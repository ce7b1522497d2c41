/*
 * Answer-only packet for command 26. Sending it throws, and reading it takes one result byte that
 * GetResult widens to an int.
 */
using System;

[Serializable]
public class ExchangeKeyReadPacket : BaseNormalPacket
{
	private byte _result;

	public ExchangeKeyReadPacket()
		: base(CommandType.CommandCode26)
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

	public virtual int GetResult()
	{
		return _result;
	}
}
