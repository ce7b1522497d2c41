/*
 * Outgoing packet that writes one int progress value under its command code; deserializing throws.
 */
using System;

[Serializable]
public class TutorialProgressWritePacket : BaseNormalPacket
{
	/// <summary>
	/// Event id of the last tutorial step done.
	/// </summary>
	private int _progress;

	public TutorialProgressWritePacket(int progress)
		: base(CommandType.CommandCode19)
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
