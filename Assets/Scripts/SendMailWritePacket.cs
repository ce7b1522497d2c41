/*
 * Holds a receiver id and the mail text, converted once by ToData with the limit MAIL_MAX_LEN
 * (300); Serialize writes the id and then the text, and reading this packet throws.
 */
using System;

[Serializable]
public class SendMailWritePacket : BaseNormalPacket
{
	private int _receiverId;

	private DATA_STRING _text;

	public SendMailWritePacket(int receiverId, string text)
		: base(CommandType.CommandCode67)
	{
		_receiverId = receiverId;
		_text = ToData(text, MAIL_MAX_LEN);
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_receiverId);
		stream.Write(_text);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	[NonSerialized]
	public static int MAIL_MAX_LEN = 300;
}
