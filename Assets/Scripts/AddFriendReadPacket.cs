/*
 * Holds the one-byte result the server returns for a friend request. GetResult widens it to int so
 * it compares with the Result constants; Serialize throws, so the packet is only read.
 */
using System;

[Serializable]
public class AddFriendReadPacket : BaseNormalPacket
{
	private byte _result;

	public AddFriendReadPacket()
		: base(CommandType.CommandCode34)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		// The field's byte type picks which Read is used.
		_result = stream.Read(_result);
	}

	public virtual int GetResult()
	{
		return _result;
	}

	[NonSerialized]
	public static int ResultFailed = 0;

	[NonSerialized]
	public static int ResultSent = 1;

	[NonSerialized]
	public static int ResultAlreadySent = 2;

	[NonSerialized]
	public static int ResultAlreadyFriend = 3;

	[NonSerialized]
	public static int ResultFriendListFull = 4;

	[NonSerialized]
	public static int ResultAccepted = 5;

	[NonSerialized]
	public static int ResultTargetListFull = 6;
}
