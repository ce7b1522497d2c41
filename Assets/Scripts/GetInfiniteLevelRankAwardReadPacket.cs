/*
 * Receive-only reply carrying a single result byte, returned widened to int. The constants name
 * the values 1 to 3.
 */
using System;

[Serializable]
public class GetInfiniteLevelRankAwardReadPacket : BaseNormalPacket
{
	private byte _result;

	public GetInfiniteLevelRankAwardReadPacket()
		: base((short)CommandType.CommandCode175)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_result = stream.Read(_result);
	}

	public virtual int GetResult()
	{
		return _result;
	}

	[NonSerialized]
	public static int ResultChampion = 1;

	[NonSerialized]
	public static int ResultKnight = 2;

	[NonSerialized]
	public static int ResultArmedKnight = 3;
}
