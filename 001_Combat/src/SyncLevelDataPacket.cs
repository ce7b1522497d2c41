using System;

[Serializable]
public class SyncLevelDataPacket : BaseNormalPacket
{
	public SyncLevelDataPacket()
		: base(CommandType.CommandCode140)
	{
	}
}
