using System;

/// <summary>
/// Result 2 means the stamina was recharged.
/// </summary>
[Serializable]
public class RechargeStaminaPacket : BaseNormalPacket
{
	private byte _result;

	public RechargeStaminaPacket()
		: base(CommandType.CommandCode75)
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
}
