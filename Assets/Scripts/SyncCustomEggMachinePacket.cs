/*
 * Incoming packet that reads a single int machine id, returned by GetMachineId; it defines no
 * Serialize override.
 */
using System;

[Serializable]
public class SyncCustomEggMachinePacket : BaseNormalPacket
{
	private int _machineId;

	public SyncCustomEggMachinePacket()
		: base(CommandType.CommandCode186)
	{
	}

	public override void Deserialize(ReadStream stream)
	{
		_machineId = stream.Read(_machineId);
	}

	public virtual int GetMachineId()
	{
		return _machineId;
	}
}
