using System;

/// <summary>
/// Asks for today's sign-in bonus; the server answers under the same command with the result.
/// </summary>
[Serializable]
public class GetDailyBonusPacket : BaseNormalPacket
{
	private byte _result;

	public GetDailyBonusPacket()
		: base(CommandType.CommandCode20)
	{
	}

	public override void Deserialize(ReadStream stream)
	{
		_result = stream.Read(_result);
	}

	public virtual int GetResult()
	{
		return _result;
	}

	[NonSerialized]
	public static int ResultSuccess = 0;
}
