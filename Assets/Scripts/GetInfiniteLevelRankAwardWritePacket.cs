/*
 * Request with no fields of its own beyond its command code.
 */
using System;

[Serializable]
public class GetInfiniteLevelRankAwardWritePacket : BaseNormalPacket
{
	public GetInfiniteLevelRankAwardWritePacket()
		: base((short)CommandType.CommandCode174)
	{
	}
}
