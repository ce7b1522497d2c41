/*
 * Reads the server's reply to a nickname change. The reply is a byte result code followed by a
 * fixed-length string bounded by GetPlayerMetaReadPacket.NICKNAME_MAX_LEN. The string is converted
 * to text once, during Deserialize. Serialize throws, so the packet is receive-only.
 */
using System;

[Serializable]
public class ModifyNicknameReadPacket : BaseNormalPacket
{
	private DATA_STRING _strNickName;

	private string _strNickNameStr;

	private byte _retcode;

	[NonSerialized]
	private static byte MODIFY_NICKNAME_SUCCESS = 25;

	public ModifyNicknameReadPacket()
		: base(CommandType.CommandCode44)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	/// <summary>
	/// The result code, then the nickname the server holds.
	/// </summary>
	public override void Deserialize(ReadStream stream)
	{
		_retcode = stream.Read(_retcode);
		_strNickName = stream.Read(new DATA_STRING(GetPlayerMetaReadPacket.NICKNAME_MAX_LEN));
		// Decoded here so GetNickName returns a ready string without decoding again.
		_strNickNameStr = ToText(_strNickName);
	}

	public virtual byte GetRetcode()
	{
		return _retcode;
	}

	public virtual string GetNickName()
	{
		return _strNickNameStr;
	}
}
