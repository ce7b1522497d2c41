/*
 * Sends a PvP result under command 168: the team id as an int, then the result as one byte.
 */
using System;

[Serializable]
public class CommitPvPResultWritePacket : BaseNormalPacket
{
	private int _teamId;

	private byte _result;

	public CommitPvPResultWritePacket(int teamId, byte result)
		: base((short)CommandType.CommandCode168)
	{
		_teamId = teamId;
		_result = result;
	}

	/// <summary>
	/// The order of these writes is the order of the body, so swapping them changes what is sent.
	/// </summary>
	public override void Serialize(WriteStream stream)
	{
		stream.Write(_teamId);
		stream.Write(_result);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
