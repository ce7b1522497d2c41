using System;

/// <summary>
/// The id of the friend removed; 0 when nothing was removed.
/// </summary>
[Serializable]
public class DeleteFriendReadPacket : BaseNormalPacket
{
	private int _friendId;

	public DeleteFriendReadPacket()
		: base(CommandType.CommandCode46)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_friendId = stream.Read(_friendId);
	}

	public virtual int GetFriendId()
	{
		return _friendId;
	}
}
