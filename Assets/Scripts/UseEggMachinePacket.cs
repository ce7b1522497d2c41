using System;

/// <summary>
/// Machine 1 is the low tier, 3 mid, 2 high and 4 VIP; an answer above 100 is an error code.
/// </summary>
[Serializable]
public class UseEggMachinePacket : BaseNormalPacket
{
	private byte _machineType;

	private int _resultItem;

	public UseEggMachinePacket()
		: base(CommandType.CommandCode63)
	{
	}

	public UseEggMachinePacket(byte machineType)
		: base(CommandType.CommandCode63)
	{
		_machineType = machineType;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_machineType);
	}

	public override void Deserialize(ReadStream stream)
	{
		_machineType = stream.Read(_machineType);
		_resultItem = stream.Read(_resultItem);
	}

	public virtual byte GetMachineType()
	{
		return _machineType;
	}

	public virtual int GetResultItem()
	{
		return _resultItem;
	}
}
