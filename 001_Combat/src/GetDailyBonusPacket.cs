using System;

[Serializable]
public class GetDailyBonusPacket : BaseNormalPacket
{
	public GetDailyBonusPacket()
		: base(CommandType.CommandCode20)
	{
	}
}
