/*
 * Reports a PK outcome against one opponent. The packet carries the opponent ID, a result byte,
 * and a signature string derived from those two values and the player's own user ID.
 */
using System;
using System.Text;

[Serializable]
public class PKResultWritePacket : BaseNormalPacket
{
	private long _uToUserId;

	private byte _uResult;

	private DATA_STRING _strSign;

	[NonSerialized]
	private static short PK_RESULT_WIN = 100;

	[NonSerialized]
	private static short PK_RESULT_LOSE = 200;

	[NonSerialized]
	private static int SIGN_MAX_LEN = 50;

	public PKResultWritePacket(bool win, long opponent_id)
		: base(CommandType.CommandCode4112)
	{
		_uToUserId = opponent_id;
		if (win)
		{
			_uResult = (byte)PK_RESULT_WIN;
		}
		else
		{
			_uResult = (byte)PK_RESULT_LOSE;
		}
		UTF8Encoding u = new UTF8Encoding();
		// Builds the signed text from the same three values that Serialize writes; for example, a
		// win puts result=100 into the text. The signature is computed once here, and no method
		// changes the fields afterward.
		string src = "uid=" + PlayerGeneralLogicV2.GetUserId() + "&pkUID=" + _uToUserId + "&result=" + _uResult;
		string d = EncryptedPlayerPrefsV2.ltk(src);
		byte[] u_array = u.GetBytes(d);
		// Bounds the encoded signature at 50 bytes.
		_strSign = new DATA_STRING(SIGN_MAX_LEN);
		_strSign.SetData(u_array, (short)u_array.Length);
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_uToUserId);
		stream.Write(_uResult);
		stream.Write(_strSign);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
