/*
 * Outgoing packet that writes a single long phone number under command code 104; reading it
 * throws.
 */
using System;

[Serializable]
public class SyncPhoneNumWritePacket : BaseNormalPacket
{
	private long _phoneNum;

	public SyncPhoneNumWritePacket(long phoneNum)
		: base(CommandType.CommandCode104)
	{
		_phoneNum = phoneNum;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_phoneNum);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
