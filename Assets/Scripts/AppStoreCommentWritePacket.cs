/*
 * Sends one status byte. The constructor keeps only the int's low eight bits, so 257 goes out as
 * 1.
 */
using System;

[Serializable]
public class AppStoreCommentWritePacket : BaseNormalPacket
{
	private byte _status;

	public AppStoreCommentWritePacket(int status)
		: base(CommandType.CommandCode96)
	{
		_status = (byte)status;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_status);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
