/*
 * Request packet with no payload; only its command code, 155, is defined here.
 */
using System;

[Serializable]
public class SyncCommunityHistoryChatWritePacket : BaseNormalPacket
{
	public SyncCommunityHistoryChatWritePacket()
		: base(CommandType.CommandCode155)
	{
	}
}
