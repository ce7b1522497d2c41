/*
 * Writes the member id and then the one-byte operation given to the constructor; mmp holds 1 and
 * mmq holds 0, and both fit that byte. Reading this packet throws.
 */
using System;

[Serializable]
public class SetElderWritePacket : BaseNormalPacket
{
	private int _memberId;

	private byte _operation;

	public SetElderWritePacket(int memberId, byte operation)
		: base(CommandType.CommandCode119)
	{
		_memberId = memberId;
		_operation = operation;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_memberId);
		stream.Write(_operation);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	[NonSerialized]
	public static int mmp = 1;

	[NonSerialized]
	public static int mmq = 0;
}
