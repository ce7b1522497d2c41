/*
 * Sends the reset cost as one int; the packet only goes out, so Deserialize throws.
 */
using System;

[Serializable]
public class ResetInfiniteLevelWritePacket : BaseNormalPacket
{
	private int _cost;

	public ResetInfiniteLevelWritePacket(int cost)
		: base((short)CommandType.CommandCode172)
	{
		_cost = cost;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_cost);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
