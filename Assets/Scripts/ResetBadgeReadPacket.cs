/*
 * Reads a result byte, then an int fee; the result is compared with the constants success 0,
 * failure 1 and not enough 2.
 */
using System;

[Serializable]
public class ResetBadgeReadPacket : BaseNormalPacket
{
	private byte _result;

	private int _fee;

	public ResetBadgeReadPacket()
		: base(CommandType.CommandCode145)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_result = stream.Read(_result);
		_fee = stream.Read(_fee);
	}

	/// <summary>
	/// Returns the raw byte; comparing it with the int constants widens it.
	/// </summary>
	public virtual byte GetResult()
	{
		return _result;
	}

	public virtual int GetFee()
	{
		return _fee;
	}

	[NonSerialized]
	public static int ResultSuccess = 0;

	[NonSerialized]
	public static int ResultFailed = 1;

	[NonSerialized]
	public static int ResultNotEnough = 2;
}
