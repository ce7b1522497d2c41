/*
 * Asks to remove the friend with the given uid, written as a single int under command 45; reading
 * it throws.
 */
using System;

[Serializable]
public class DeleteFriendWritePacket : BaseNormalPacket
{
	private int _uid;

	public DeleteFriendWritePacket(int uid)
		: base(CommandType.CommandCode45)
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
