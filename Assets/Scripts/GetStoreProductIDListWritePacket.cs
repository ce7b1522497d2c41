/*
 * Request with no fields of its own beyond its command code.
 */
using System;

[Serializable]
public class GetStoreProductIDListWritePacket : BaseNormalPacket
{
	public GetStoreProductIDListWritePacket()
		: base(CommandType.CommandCode72)
	{
	}
}
