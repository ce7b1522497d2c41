/*
 * Carries one int egg id both ways: the id constructor fills it for sending, and Deserialize fills
 * a parameterless instance from the stream.
 */
using System;

[Serializable]
public class SyncEasterEggPacket : BaseNormalPacket
{
	private int _eggId;

	public SyncEasterEggPacket()
		: base(CommandType.CommandCode164)
	{
	}

	public SyncEasterEggPacket(int eggId)
		: base(CommandType.CommandCode164)
	{
		_eggId = eggId;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_eggId);
	}

	public override void Deserialize(ReadStream stream)
	{
		_eggId = stream.Read(_eggId);
	}
}
