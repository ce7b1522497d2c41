using System;

/// <summary>
/// Result 2 means the mail could not be delivered.
/// </summary>
[Serializable]
public class SendMailReadPacket : BaseNormalPacket
{
	private byte _result;

	public SendMailReadPacket()
		: base(CommandType.CommandCode68)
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

	public virtual int GetSendResult()
	{
		return _result;
	}
}
