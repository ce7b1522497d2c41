/*
 * Outgoing packet that carries one int progress value under command code 18: Serialize writes it,
 * and reading it back with Deserialize throws.
 */
using System;

[Serializable]
public class StoryProgressWritePacket : BaseNormalPacket
{
	private int _progress;

	public StoryProgressWritePacket(int progress)
		: base(CommandType.CommandCode18)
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
