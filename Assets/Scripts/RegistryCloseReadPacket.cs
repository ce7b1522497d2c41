/*
 * Receives a single int text id, which the getter returns; sending throws.
 */
using System;

[Serializable]
public class RegistryCloseReadPacket : BaseNormalPacket
{
	private int _textId;

	public RegistryCloseReadPacket()
		: base(CommandType.CommandCode98)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		// Read as four bytes, big-endian, like every int ReadStream reads.
		_textId = stream.Read(_textId);
	}

	public virtual int GetTextId()
	{
		return _textId;
	}
}
