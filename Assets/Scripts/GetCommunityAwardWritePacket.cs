/*
 * Request with no fields of its own beyond its command code.
 */
using System;

[Serializable]
public class GetCommunityAwardWritePacket : BaseNormalPacket
{
	public GetCommunityAwardWritePacket()
		: base(CommandType.CommandCode135)
	{
	}
}
