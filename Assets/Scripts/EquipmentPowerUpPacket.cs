/*
 * Sends the power-up request for command 61 as the equipment uid, a one-byte material count and
 * the material uids. The answer must then be read in the order uid, previous level, previous
 * experience and materials, and the getters return those answered values.
 */
using System;

/// <summary>
/// Feeds the materials to an item. The answer gives the item, its level and experience before
/// the power-up, and the materials used.
/// </summary>
[Serializable]
public class EquipmentPowerUpPacket : BaseNormalPacket
{
	private int _equipmentUid;

	private int[] _materialUids;

	private byte _previousLevel;

	private int _previousExp;

	private int _materials;

	public EquipmentPowerUpPacket()
		: base(CommandType.CommandCode61)
	{
	}

	public EquipmentPowerUpPacket(int equipmentUid, int[] materialUids)
		: base(CommandType.CommandCode61)
	{
		_equipmentUid = equipmentUid;
		_materialUids = materialUids;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_equipmentUid);
		stream.Write((byte)_materialUids.Length);
		for (int i = 0; i < _materialUids.Length; i++)
		{
			stream.Write(_materialUids[i]);
		}
	}

	public override void Deserialize(ReadStream stream)
	{
		// The field passed to Read only picks the overload by its type, so the byte _previousLevel
		// is read with the byte overload and the ints with the int one.
		_equipmentUid = stream.Read(_equipmentUid);
		_previousLevel = stream.Read(_previousLevel);
		_previousExp = stream.Read(_previousExp);
		_materials = stream.Read(_materials);
	}

	public virtual int GetEquipment()
	{
		return _equipmentUid;
	}

	public virtual byte GetPreviousLevel()
	{
		return _previousLevel;
	}

	public virtual int GetPreviousExp()
	{
		return _previousExp;
	}

	public virtual int GetMaterials()
	{
		return _materials;
	}
}
