using System;

/// <summary>
/// Player id 0 asks for the whole friend list; another id asks for that one player.
/// </summary>
[Serializable]
public class GetPlayerMetaWritePacket : BaseNormalPacket
{
	private int _playerId;

	public GetPlayerMetaWritePacket(int playerId)
		: base(CommandType.CommandCode41)
	{
		_playerId = playerId;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_playerId);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
