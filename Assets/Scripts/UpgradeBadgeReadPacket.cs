/*
 * Incoming reply that reads one result byte, checked against ResultSuccess, ResultTooFrequent and
 * ResultSameBadge; serializing throws.
 */
using System;

[Serializable]
public class UpgradeBadgeReadPacket : BaseNormalPacket
{
	private byte _result;

	public UpgradeBadgeReadPacket()
		: base(CommandType.CommandCode143)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_result = stream.Read(_result);
	}

	public virtual byte GetResult()
	{
		return _result;
	}

	/// <summary>
	/// Result codes are ints, while GetResult returns the raw byte.
	/// </summary>
	[NonSerialized]
	public static int ResultSuccess = 0;

	[NonSerialized]
	public static int ResultTooFrequent = 1;

	[NonSerialized]
	public static int ResultSameBadge = 2;
}
