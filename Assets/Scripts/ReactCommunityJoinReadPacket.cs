/*
 * Receives a single result byte that is checked against the seven Result constants, from accepted
 * (0) to unknown (6); Serialize throws, so the packet is read-only.
 */
using System;

[Serializable]
public class ReactCommunityJoinReadPacket : BaseNormalPacket
{
	private byte _result;

	public ReactCommunityJoinReadPacket()
		: base(CommandType.CommandCode134)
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

	/// <summary>
	/// Values above 6 match no constant; the byte is returned widened to int.
	/// </summary>
	public virtual int GetResult()
	{
		return _result;
	}

	[NonSerialized]
	public static int ResultAccepted = 0;

	[NonSerialized]
	public static int ResultRejected = 1;

	[NonSerialized]
	public static int ResultFull = 2;

	[NonSerialized]
	public static int ResultClosed = 3;

	[NonSerialized]
	public static int ResultFailed = 4;

	[NonSerialized]
	public static int ResultBanned = 5;

	[NonSerialized]
	public static int ResultUnknown = 6;
}
