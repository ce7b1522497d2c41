/*
 * Writes a sub-type byte, then the user name and the password hash as string data.
 */
using System;

[Serializable]
public class RegisterWritePacket : BaseNormalPacket
{
	private byte _subType;

	private DATA_STRING _userName;

	private DATA_STRING _passwordHash;

	public RegisterWritePacket(byte subType, string userName, string passwordHash)
		: base(CommandType.CommandCode3)
	{
		_subType = subType;
		// The sizes 50 and 64 are passed to ToData at construction, so Serialize only writes the
		// data already stored.
		_userName = ToData(userName, 50);
		_passwordHash = ToData(passwordHash, 64);
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_subType);
		stream.Write(_userName);
		stream.Write(_passwordHash);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	[NonSerialized]
	public static byte mlb = 1;

	[NonSerialized]
	public static byte mlc = 2;
}
