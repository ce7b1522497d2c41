/*
 * Request with no fields of its own beyond its command code.
 */
using System;

[Serializable]
public class GetPvPLogWritePacket : BaseNormalPacket
{
	public GetPvPLogWritePacket()
		: base((short)CommandType.CommandCode170)
	{
	}
}
