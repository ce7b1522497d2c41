/*
 * The request to dismiss a community: command 117 with no fields of its own.
 */
using System;

[Serializable]
public class DismissCommunityWritePacket : BaseNormalPacket
{
	public DismissCommunityWritePacket()
		: base(CommandType.CommandCode117)
	{
	}
}
