/*
 * Carries only command 181, adding no fields or overrides.
 */
using System;

[Serializable]
public class SetCommunityLevelHardReadPacket : BaseNormalPacket
{
	public SetCommunityLevelHardReadPacket()
		: base((short)CommandType.CommandCode181)
	{
	}
}
