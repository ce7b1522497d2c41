/*
 * The server's reply to dismissing a community under command 118: a single result byte that
 * callers compare against the Result constants.
 */
using System;

[Serializable]
public class DismissCommunityReadPacket : BaseNormalPacket
{
	private byte _result;

	public DismissCommunityReadPacket()
		: base(CommandType.CommandCode118)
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
	/// The codes run from 0 to 4; GetResult widens the byte to an int for this comparison.
	/// </summary>
	[NonSerialized]
	public static int ResultSuccess = 0;

	[NonSerialized]
	public static int ResultNoPermission = 1;

	[NonSerialized]
	public static int ResultFailed = 2;

	[NonSerialized]
	public static int ResultNotAllowed = 3;

	[NonSerialized]
	public static int ResultUnknown = 4;
}
