/*
 * Builds the evolution request for command 62 from the equipment uid, the target meta id and a
 * byte count followed by each material uid. The answer read back fills only the equipment uid,
 * which GetEquipment returns.
 */
using System;

/// <summary>
/// Evolves an item into the given meta id; the answer gives the evolved item.
/// </summary>
[Serializable]
public class EquipmentEvoUpPacket : BaseNormalPacket
{
	private int _equipmentUid;

	private int _resultMetaId;

	private int[] _materialUids;

	public EquipmentEvoUpPacket()
		: base(CommandType.CommandCode62)
	{
	}

	public EquipmentEvoUpPacket(int equipmentUid, int resultMetaId, int[] materialUids)
		: base(CommandType.CommandCode62)
	{
		_equipmentUid = equipmentUid;
		_resultMetaId = resultMetaId;
		_materialUids = materialUids;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_equipmentUid);
		stream.Write(_resultMetaId);
		// The count goes as a single byte ahead of the uids it counts.
		stream.Write((byte)_materialUids.Length);
		for (int i = 0; i < _materialUids.Length; i++)
		{
			stream.Write(_materialUids[i]);
		}
	}

	public override void Deserialize(ReadStream stream)
	{
		_equipmentUid = stream.Read(_equipmentUid);
	}

	public virtual int GetEquipment()
	{
		return _equipmentUid;
	}
}
