/*
 * Carries only its command code; it declares no fields or stream overrides.
 */
using System;

[Serializable]
public class ReLoginPacket : BaseNormalPacket
{
	public ReLoginPacket()
		: base(CommandType.CommandCode139)
	{
	}
}
