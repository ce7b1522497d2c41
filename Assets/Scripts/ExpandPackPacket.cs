using System;

/// <summary>
/// The answer gives the new pack capacity.
/// </summary>
[Serializable]
public class ExpandPackPacket : BaseNormalPacket
{
	private short _capacity;

	public ExpandPackPacket()
		: base(CommandType.CommandCode74)
	{
	}

	public override void Deserialize(ReadStream stream)
	{
		_capacity = stream.Read(_capacity);
	}

	public virtual short GetCapacity()
	{
		return _capacity;
	}
}
