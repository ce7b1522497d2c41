/*
 * Reads the server's answer to a batch of ad points: a byte count, then that many points, then as
 * many uuids. They are kept as parallel arrays, so index i of each belongs to one receipt.
 * Serialize throws, so the packet is only read.
 */
using System;

[Serializable]
public class AddAdPointsReadPacket : BaseNormalPacket
{
	private int[] _points;

	private string[] _uuids;

	public AddAdPointsReadPacket()
		: base(CommandType.CommandCode86)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		// The count is one byte, so at most 255 entries; all points come before all uuids.
		byte pointsCount = stream.Read((byte)0);
		_points = new int[pointsCount];
		for (int i = 0; i < pointsCount; i++)
		{
			_points[i] = stream.Read(_points[i]);
		}
		// The receipts the server has counted, by the uuid they were sent with.
		_uuids = new string[pointsCount];
		for (int i = 0; i < pointsCount; i++)
		{
			_uuids[i] = ToText(stream.Read(new DATA_STRING(64)));
		}
	}

	public virtual int[] GetPoints()
	{
		return _points;
	}

	public virtual string[] GetUuids()
	{
		return _uuids;
	}
}
