/*
 * A command 29 packet with no fields of its own.
 */
using System;

[Serializable]
public class SyncTimePacket : BaseNormalPacket
{
	public SyncTimePacket()
		: base(CommandType.CommandCode29)
	{
	}
}
