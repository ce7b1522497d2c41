/*
 * Egg machine chain pull used both ways: the request writes the machine type and pull count bytes,
 * and the reply reads the machine type, a one-byte item count and that many int ids.
 */
using System;

[Serializable]
public class UseEggMachineChainPacket : BaseNormalPacket
{
	private byte _machineType;

	private byte _pullCount;

	private int[] _resultItems;

	/// <summary>
	/// Parameterless form for receiving, filled in by Deserialize.
	/// </summary>
	public UseEggMachineChainPacket()
		: base(CommandType.CommandCode160)
	{
	}

	public UseEggMachineChainPacket(byte machineType, byte pullCount)
		: base(CommandType.CommandCode160)
	{
		_machineType = machineType;
		_pullCount = pullCount;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_machineType);
		stream.Write(_pullCount);
	}

	public override void Deserialize(ReadStream stream)
	{
		_machineType = stream.Read(_machineType);
		// The count is one byte, so a reply holds 0 to 255 items.
		byte resultItemsCount = stream.Read((byte)0);
		_resultItems = new int[resultItemsCount];
		for (int i = 0; i < resultItemsCount; i++)
		{
			_resultItems[i] = stream.Read(_resultItems[i]);
		}
	}

	public virtual byte GetMachineType()
	{
		return _machineType;
	}

	public virtual int[] GetResultItems()
	{
		return _resultItems;
	}
}
