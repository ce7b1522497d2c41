/*
 * Collects ad-point receipts, each a type, a uuid and a point, in three lists. The one add method
 * keeps the lists at equal length. Serialize writes a byte count, then each receipt's three fields
 * in turn.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class AddAdPointsWritePacket : BaseNormalPacket
{
	private List<byte> _types;

	private List<DATA_STRING> _uuids;

	private List<short> _points;

	public AddAdPointsWritePacket()
		: base(CommandType.CommandCode85)
	{
		_types = new List<byte>();
		_uuids = new List<DATA_STRING>();
		_points = new List<short>();
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write((byte)_types.Count);
		for (int i = 0; i < _types.Count; i++)
		{
			stream.Write(_types[i]);
			stream.Write(_uuids[i]);
			stream.Write(_points[i]);
		}
	}

	public virtual void AddItemWithTypeAndUUIDAndPoint(byte type, string uuid, short point)
	{
		_types.Add(type);
		// The uuid is sent in a 64-wide string field.
		_uuids.Add(ToData(uuid, 64));
		_points.Add(point);
	}

	/// <summary>
	/// Full: the packet holds as many receipts as one message takes.
	/// </summary>
	public virtual bool IsValid()
	{
		// With MAX_ITEMS at 10, nine receipts give false and ten or more give true.
		return _types.Count >= MAX_ITEMS;
	}

	[NonSerialized]
	public static int MAX_ITEMS = 10;
}
