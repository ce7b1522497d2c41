/*
 * Requests a world boss ranking by writing the rank type as an int; deserializing throws.
 */
using System;

[Serializable]
public class SyncWorldBossRankWritePacket : BaseNormalPacket
{
	private int _rankType;

	public SyncWorldBossRankWritePacket(int rankType)
		: base(CommandType.CommandCode183)
	{
		_rankType = rankType;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_rankType);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
