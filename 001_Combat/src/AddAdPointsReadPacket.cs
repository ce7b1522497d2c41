using System;

[Serializable]
public class AddAdPointsReadPacket : BaseNormalPacket
{
	private int[] _points;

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
		byte pointsCount = stream.Read((byte)0);
		_points = new int[pointsCount];
		for (int i = 0; i < pointsCount; i++)
		{
			_points[i] = stream.Read(_points[i]);
		}
	}

	public virtual int[] GetPoints()
	{
		return _points;
	}
}
