using System;

[Serializable]
public class SyncInsideWorldPacket : BaseNormalPacket
{
	public SyncInsideWorldPacket()
		: base(CommandType.CommandCode187)
	{
	}
}
