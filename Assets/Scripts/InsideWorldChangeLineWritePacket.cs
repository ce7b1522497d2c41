/*
 * Sends the wanted line id as one int under command 167, the same code
 * InsideWorldChangeLineReadPacket reads the answer with.
 */
using System;

[Serializable]
public class InsideWorldChangeLineWritePacket : BaseNormalPacket
{
	private int _lineId;

	public InsideWorldChangeLineWritePacket(int lineId)
		: base(CommandType.CommandCode167)
	{
		_lineId = lineId;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_lineId);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
