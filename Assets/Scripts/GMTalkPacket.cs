/*
 * Sends one text command to the server in a fixed 100-length string field; the default constructor
 * sends an empty command.
 */
using System;

[Serializable]
public class GMTalkPacket : BaseNormalPacket
{
	private DATA_STRING _command;

	public GMTalkPacket()
		: base(CommandType.CommandCode58)
	{
		_command = ToData(string.Empty, 100);
	}

	public GMTalkPacket(string command)
		: base(CommandType.CommandCode58)
	{
		_command = ToData(command, 100);
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_command);
	}
}
