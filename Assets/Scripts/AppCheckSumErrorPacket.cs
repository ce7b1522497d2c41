/*
 * Carries only its command code, with no fields of its own.
 */
using System;

[Serializable]
public class AppCheckSumErrorPacket : BaseNormalPacket
{
	public AppCheckSumErrorPacket()
		: base(CommandType.CommandCode95)
	{
	}
}
