/*
 * Request with no fields of its own beyond its command code.
 */
using System;

[Serializable]
public class GetAssistantMetaWritePacket : BaseNormalPacket
{
	public GetAssistantMetaWritePacket()
		: base(CommandType.CommandCode60)
	{
	}
}
