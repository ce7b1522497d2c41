/*
 * Leave-community request: a command code with no fields of its own.
 */
using System;

[Serializable]
public class QuitCommunityWritePacket : BaseNormalPacket
{
	public QuitCommunityWritePacket()
		: base(CommandType.CommandCode113)
	{
	}
}
