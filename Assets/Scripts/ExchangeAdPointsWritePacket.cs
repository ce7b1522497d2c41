/*
 * Request for command 87 that carries no fields of its own.
 */
using System;

[Serializable]
public class ExchangeAdPointsWritePacket : BaseNormalPacket
{
	public ExchangeAdPointsWritePacket()
		: base(CommandType.CommandCode87)
	{
	}
}
