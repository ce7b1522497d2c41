/*
 * A community room line, read exactly as ChatMessageReadPacket reads a world line but under
 * command 131.
 */
using System;

[Serializable]
public class CommunityChatMessageReadPacket : ChatMessageReadPacket
{
	public CommunityChatMessageReadPacket()
		: base(CommandType.CommandCode131)
	{
	}
}
