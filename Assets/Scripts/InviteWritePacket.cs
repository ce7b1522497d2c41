/*
 * Sends an invite code as the packet's string type under command 51. It is never read back.
 */
using System;

[Serializable]
public class InviteWritePacket : BaseNormalPacket
{
	private DATA_STRING _code;

	public InviteWritePacket(string code)
		: base(CommandType.CommandCode51)
	{
		// The string is converted once, here, so Serialize only writes the stored field.
		_code = ToData(code, 20);
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_code);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
