/*
 * Outgoing list of equipped items that writes a byte count, then that many meta ids, then that
 * many levels. The parameterless constructor leaves count 0 and empty arrays, so such an instance
 * writes only the count.
 */
using System;

[Serializable]
public class SyncEquipedItemPacket : BaseNormalPacket
{
	private byte _count;

	private int[] _metaIds;

	private int[] _levels;

	public SyncEquipedItemPacket()
		: base(CommandType.CommandCode69)
	{
		_metaIds = new int[0];
		_levels = new int[0];
	}

	public SyncEquipedItemPacket(int count, int[] metaIds, int[] levels)
		: base(CommandType.CommandCode69)
	{
		// The count is cast to a byte and drives both loops, so both arrays need at least that
		// many entries.
		_count = (byte)count;
		_metaIds = metaIds;
		_levels = levels;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_count);
		for (int i = 0; i < _count; i++)
		{
			stream.Write(_metaIds[i]);
		}
		for (int i = 0; i < _count; i++)
		{
			stream.Write(_levels[i]);
		}
	}
}
