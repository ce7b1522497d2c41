/*
 * A command 193 packet that carries no fields of its own.
 */
using System;

[Serializable]
public class SyncWorldBossWritePacket : BaseNormalPacket
{
	public SyncWorldBossWritePacket()
		: base(CommandType.CommandCode193)
	{
	}
}
