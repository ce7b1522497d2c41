using System;

/// <summary>
/// The server's answer to a change of world line: the line the player is now on.
/// </summary>
[Serializable]
public class InsideWorldChangeLineReadPacket : BaseNormalPacket
{
	private int _lineId;

	public InsideWorldChangeLineReadPacket()
		: base(CommandType.CommandCode167)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_lineId = stream.Read(_lineId);
	}

	public virtual int GetLineId()
	{
		return _lineId;
	}
}
