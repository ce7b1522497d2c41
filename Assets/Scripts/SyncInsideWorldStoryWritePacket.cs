/*
 * Outgoing packet with one int progress value under command code 188; Serialize writes it and
 * Deserialize throws.
 */
using System;

[Serializable]
public class SyncInsideWorldStoryWritePacket : BaseNormalPacket
{
	private int _progress;

	public SyncInsideWorldStoryWritePacket(int progress)
		: base(CommandType.CommandCode188)
	{
		_progress = progress;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_progress);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
