/*
 * Answer-only packet for command 116. Serialize throws, Deserialize reads one result byte, and
 * GetResult returns it as an int to compare against the Result codes below.
 */
using System;

[Serializable]
public class FireCommunityReadPacket : BaseNormalPacket
{
	private byte _result;

	public FireCommunityReadPacket()
		: base(CommandType.CommandCode116)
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
	/// The codes run from 0, success, through 5, unknown, and are plain static fields rather than
	/// constants.
	/// </summary>
	[NonSerialized]
	public static int ResultSuccess = 0;

	[NonSerialized]
	public static int ResultNoPermission = 1;

	[NonSerialized]
	public static int ResultIsOwner = 2;

	[NonSerialized]
	public static int ResultNotLeader = 3;

	[NonSerialized]
	public static int ResultNeedConfirm = 4;

	[NonSerialized]
	public static int ResultUnknown = 5;
}
