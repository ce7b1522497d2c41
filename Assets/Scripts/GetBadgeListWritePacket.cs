/*
 * Request with no fields of its own beyond its command code.
 */
using System;

[Serializable]
public class GetBadgeListWritePacket : BaseNormalPacket
{
	public GetBadgeListWritePacket()
		: base(CommandType.CommandCode146)
	{
	}
}
