/*
 * Sends a friend request for one user id, written as a single int; Deserialize throws, so the
 * packet is only written.
 */
using System;

[Serializable]
public class AddFriendWritePacket : BaseNormalPacket
{
	private int _uid;

	public AddFriendWritePacket(int uid)
		: base(CommandType.CommandCode33)
	{
		_uid = uid;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_uid);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
