/*
 * Reads the single result byte of a community join. The static Result values give names to the
 * codes from 0 to 10 that GetResult can be compared against.
 */
using System;

[Serializable]
public class JoinCommunityReadPacket : BaseNormalPacket
{
	private byte _result;

	public JoinCommunityReadPacket()
		: base(CommandType.CommandCode109)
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

	public virtual int GetResult()
	{
		return _result;
	}

	/// <summary>
	/// The codes are static and not readonly, so assigning any of them changes the comparison for
	/// every caller.
	/// </summary>
	[NonSerialized]
	public static int ResultRequestSent = 0;

	[NonSerialized]
	public static int ResultJoined = 1;

	[NonSerialized]
	public static int ResultNotExist = 2;

	[NonSerialized]
	public static int ResultClosed = 3;

	[NonSerialized]
	public static int ResultNoPermission = 4;

	[NonSerialized]
	public static int ResultBanned = 5;

	[NonSerialized]
	public static int ResultPending = 6;

	[NonSerialized]
	public static int ResultLevelTooLow = 7;

	[NonSerialized]
	public static int ResultAgeLimit = 8;

	[NonSerialized]
	public static int ResultRejected = 9;

	[NonSerialized]
	public static int ResultUnknown = 10;
}
