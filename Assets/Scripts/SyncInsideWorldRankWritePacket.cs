/*
 * Outgoing rank request that writes the boss id and loop times as shorts and then the rank type as
 * a byte, in that order; reading it throws.
 */
using System;

[Serializable]
public class SyncInsideWorldRankWritePacket : BaseNormalPacket
{
	private short _bossId;

	private short _loopTimes;

	private byte _rankType;

	public SyncInsideWorldRankWritePacket(short bossId, short loopTimes, byte rankType)
		: base(CommandType.CommandCode191)
	{
		_bossId = bossId;
		_loopTimes = loopTimes;
		_rankType = rankType;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_bossId);
		stream.Write(_loopTimes);
		stream.Write(_rankType);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
