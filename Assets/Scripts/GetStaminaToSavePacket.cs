using System;

/// <summary>
/// The stamina used so far and what saving it costs.
/// </summary>
[Serializable]
public class GetStaminaToSavePacket : BaseNormalPacket
{
	private int _stamina;

	private int _cost;

	public GetStaminaToSavePacket()
		: base((short)CommandType.CommandCode161)
	{
	}

	public override void Deserialize(ReadStream stream)
	{
		_stamina = stream.Read(_stamina);
		_cost = stream.Read(_cost);
	}

	public virtual int GetStamina()
	{
		return _stamina;
	}

	public virtual int GetCost()
	{
		return _cost;
	}
}
