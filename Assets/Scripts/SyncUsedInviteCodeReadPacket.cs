/*
 * Receives a single int, the used-invite count, on command 101; serializing throws, so this packet
 * is only read.
 */
using System;

[Serializable]
public class SyncUsedInviteCodeReadPacket : BaseNormalPacket
{
	private int _usedCount;

	public SyncUsedInviteCodeReadPacket()
		: base(CommandType.CommandCode101)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_usedCount = stream.Read(_usedCount);
	}

	public virtual int GetUsedCount()
	{
		return _usedCount;
	}
}
