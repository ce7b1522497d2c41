/*
 * Carries only its command, 128, with no payload fields.
 */
using System;

[Serializable]
public class JoinCommunityChatRoomWritePacket : BaseNormalPacket
{
	public JoinCommunityChatRoomWritePacket()
		: base(CommandType.CommandCode128)
	{
	}
}
