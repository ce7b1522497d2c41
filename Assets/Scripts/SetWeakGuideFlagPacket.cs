/*
 * Carries only command 149, adding no fields or overrides.
 */
using System;

[Serializable]
public class SetWeakGuideFlagPacket : BaseNormalPacket
{
	public SetWeakGuideFlagPacket()
		: base(CommandType.CommandCode149)
	{
	}
}
