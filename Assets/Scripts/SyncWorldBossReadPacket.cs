using System;

/// <summary>
/// The world boss: id, health, full health, start and end time, the coins held and the player's
/// fights in this round.
/// </summary>
[Serializable]
public class SyncWorldBossReadPacket : BaseNormalPacket
{
	private short _bossId;

	private int _bossHp;

	private int _bossMaxHp;

	private int _startTime;

	private int _endTime;

	private int _coin;

	private byte _fightCount;

	public SyncWorldBossReadPacket()
		: base(CommandType.CommandCode182)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_bossId = stream.Read(_bossId);
		_bossHp = stream.Read(_bossHp);
		_bossMaxHp = stream.Read(_bossMaxHp);
		_startTime = stream.Read(_startTime);
		_endTime = stream.Read(_endTime);
		_coin = stream.Read(_coin);
		_fightCount = stream.Read(_fightCount);
	}

	public virtual int[] GetBossInfo()
	{
		return new int[] { _bossId, _bossHp, _bossMaxHp, _startTime, _endTime, _coin, _fightCount };
	}
}
