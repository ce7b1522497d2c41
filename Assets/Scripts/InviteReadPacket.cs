/*
 * Reads a single result byte from the server's answer to an invite code. This packet is only read,
 * never written.
 */
using System;

/// <summary>
/// Result 3 means the invite code was accepted.
/// </summary>
[Serializable]
public class InviteReadPacket : BaseNormalPacket
{
	private byte _result;

	public InviteReadPacket()
		: base(CommandType.CommandCode52)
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
}
