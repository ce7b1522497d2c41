/*
 * Request with no fields of its own beyond its command code.
 */
using System;

[Serializable]
public class GetCommunityLevelFinishRankListWritePacket : BaseNormalPacket
{
	public GetCommunityLevelFinishRankListWritePacket()
		: base((short)CommandType.CommandCode178)
	{
	}
}
