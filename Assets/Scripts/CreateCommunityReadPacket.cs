/*
 * The server's reply to creating a community: a single result byte read by Deserialize, which
 * callers compare against the Result constants below.
 */
using System;

[Serializable]
public class CreateCommunityReadPacket : BaseNormalPacket
{
	private byte _result;

	public CreateCommunityReadPacket()
		: base(CommandType.CommandCode107)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		// This packet is only ever received, so writing it throws.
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
	/// The codes run from 0 to 8; a byte outside that range matches none of these constants.
	/// </summary>
	[NonSerialized]
	public static int ResultSuccess = 0;

	[NonSerialized]
	public static int ResultNotExist = 1;

	[NonSerialized]
	public static int ResultAlreadyMember = 2;

	[NonSerialized]
	public static int ResultJoinFailed = 3;

	[NonSerialized]
	public static int ResultFull = 4;

	[NonSerialized]
	public static int ResultLimit = 5;

	[NonSerialized]
	public static int ResultInvalidName = 6;

	[NonSerialized]
	public static int ResultCountLimit = 7;

	[NonSerialized]
	public static int ResultUnknown = 8;
}
