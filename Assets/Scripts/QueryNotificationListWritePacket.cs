using System;

/// <summary>
/// Asks for the notifications newer than the highest id received so far.
/// </summary>
[Serializable]
public class QueryNotificationListWritePacket : BaseNormalPacket
{
	private int _maxReceivedId;

	public QueryNotificationListWritePacket(int maxReceivedId)
		: base(CommandType.CommandCode35)
	{
		_maxReceivedId = maxReceivedId;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_maxReceivedId);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
