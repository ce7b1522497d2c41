using System;
using System.Collections.Generic;

/// <summary>
/// Operation 1 replaces the whole pack, 2 and 3 add or update items, 4 removes them.
/// </summary>
[Serializable]
public class SyncPackDataPacket : BaseNormalPacket
{
	private byte _operation;

	private short _count;

	private List<EquipmentMetaBase> _equipments;

	public SyncPackDataPacket()
		: base(CommandType.CommandCode59)
	{
	}

	public override void Deserialize(ReadStream stream)
	{
		_operation = stream.Read(_operation);
		_count = stream.Read(_count);
		_equipments = new List<EquipmentMetaBase>();
		for (int i = 0; i < _count; i++)
		{
			_equipments.Add(ReadEquipment(stream));
		}
	}

	public virtual int GetOperation()
	{
		return _operation;
	}

	public virtual List<EquipmentMetaBase> GetEquipments()
	{
		return _equipments;
	}

	/// <summary>
	/// One pack item: uid, meta id, level, experience to the next level, protection, star, then its
	/// skills as id and level pairs.
	/// </summary>
	public static EquipmentMetaBase ReadEquipment(ReadStream stream)
	{
		int uid = stream.Read(0);
		int metaId = stream.Read(0);
		int level = stream.Read((short)0);
		int exp = stream.Read(0);
		byte protection = stream.Read((byte)0);
		byte star = stream.Read((byte)0);
		byte skillCount = stream.Read((byte)0);
		int[] skillIds = new int[skillCount];
		int[] skillLevels = new int[skillCount];
		for (int i = 0; i < skillCount; i++)
		{
			skillIds[i] = stream.Read(0);
			skillLevels[i] = stream.Read((byte)0);
		}
		return new EquipmentMetaBase(EquipmentMetaBase.GetMetaTypeId(metaId), metaId, uid, level, exp, protection, star, skillCount, skillIds, skillLevels);
	}
}
