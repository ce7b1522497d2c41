using System;

[Serializable]
public class QueryPlayerDataReadPacket : BaseNormalPacket
{
	public QueryPlayerDataReadPacket()
		: base(CommandType.CommandCode57)
	{
	}
}
