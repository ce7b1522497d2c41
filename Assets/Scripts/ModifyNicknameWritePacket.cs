/*
 * Sends a requested nickname as UTF-8 bytes in a fixed-size string field of 25. The packet is
 * write-only, and Deserialize throws.
 */
using System;
using System.Text;

[Serializable]
public class ModifyNicknameWritePacket : BaseNormalPacket
{
	private DATA_STRING _strNickName;

	[NonSerialized]
	private static int NICKNAME_MAX_LEN = 25;

	public ModifyNicknameWritePacket(string nickname)
		: base(CommandType.CommandCode43)
	{
		// The length given to SetData is the UTF-8 byte count, not the character count. Non-ASCII
		// letters take two or more bytes each.
		UTF8Encoding u = new UTF8Encoding();
		byte[] u_array = u.GetBytes(nickname);
		_strNickName = new DATA_STRING(NICKNAME_MAX_LEN);
		_strNickName.SetData(u_array, (short)u_array.Length);
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_strNickName);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
