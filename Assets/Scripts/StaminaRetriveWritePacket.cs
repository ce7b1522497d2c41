/*
 * Sends one sub id byte, for which the class offers START (1) and STOP (2); this packet is only
 * written, so reading it throws.
 */
using System;

[Serializable]
public class StaminaRetriveWritePacket : BaseNormalPacket
{
	private byte _subId;

	public StaminaRetriveWritePacket(byte subId)
		: base(CommandType.CommandCode163)
	{
		_subId = subId;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_subId);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	[NonSerialized]
	public static byte START = 1;

	[NonSerialized]
	public static byte STOP = 2;
}
