/*
 * Sends an exchange id, then reads back a result byte and the remaining coins on the same command,
 * so one instance serves both directions.
 */
using System;

[Serializable]
public class SyncWorldBossExchangePacket : BaseNormalPacket
{
	private int _exchangeId;

	private byte _result;

	private int _coinRemaining;

	public SyncWorldBossExchangePacket()
		: base(CommandType.CommandCode185)
	{
	}

	public SyncWorldBossExchangePacket(int exchangeId)
		: base(CommandType.CommandCode185)
	{
		_exchangeId = exchangeId;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_exchangeId);
	}

	public override void Deserialize(ReadStream stream)
	{
		_result = stream.Read(_result);
		_coinRemaining = stream.Read(_coinRemaining);
	}

	/// <summary>
	/// Compare the result, widened from a byte, against ResultSuccess (0) or ResultFailed (1).
	/// </summary>
	public virtual int GetResult()
	{
		return _result;
	}

	public virtual int GetCoinRemaining()
	{
		return _coinRemaining;
	}

	[NonSerialized]
	public static int ResultSuccess = 0;

	[NonSerialized]
	public static int ResultFailed = 1;
}
