/*
 * Writes a four-byte player id, then an action byte; receiving it throws.
 */
using System;

[Serializable]
public class ReactCommunityJoinWritePacket : BaseNormalPacket
{
	private int _playerId;

	private byte _action;

	/// <summary>
	/// The FRIENDACTION constants are non-const ints, so callers must cast them to byte to pass
	/// them here.
	/// </summary>
	public ReactCommunityJoinWritePacket(int playerId, byte action)
		: base(CommandType.CommandCode133)
	{
		_playerId = playerId;
		_action = action;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_playerId);
		stream.Write(_action);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	[NonSerialized]
	public static int FRIENDACTION_ACCEPT = 1;

	[NonSerialized]
	public static int FRIENDACTION_DECLINE = 2;
}
