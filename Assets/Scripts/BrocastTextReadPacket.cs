/*
 * Receive-only packet for command 78 holding one text id, read by Deserialize; Serialize throws
 * instead of writing.
 */
using System;

[Serializable]
public class BrocastTextReadPacket : BaseNormalPacket
{
	private int _textId;

	public BrocastTextReadPacket()
		: base(CommandType.CommandCode78)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_textId = stream.Read(_textId);
	}

	public virtual int GetTextId()
	{
		return _textId;
	}
}
