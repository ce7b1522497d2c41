/*
 * Receives a short count of friend points, which GetPoints widens to int. The value is 0 until
 * Deserialize runs, and Serialize throws.
 */
using System;

[Serializable]
public class OfflineFriendPointsPacket : BaseNormalPacket
{
	private short _points;

	public OfflineFriendPointsPacket()
		: base(CommandType.CommandCode77)
	{
		_points = 0;
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_points = stream.Read(_points);
	}

	public virtual int GetPoints()
	{
		return _points;
	}
}
