/*
 * Sends a single byte count with no other payload. Deserialize throws because the packet is only
 * written.
 */
using System;

[Serializable]
public class PKQueryWritePacket : BaseNormalPacket
{
	private byte _uCount;

	public PKQueryWritePacket(byte count)
		: base(CommandType.CommandCode4114)
	{
		_uCount = count;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_uCount);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
