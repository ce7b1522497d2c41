/*
 * Reads a PK history reply: a short count, then that many entries, each parsed by
 * PKHistoryEventItem.Deserialize from the same stream in turn. Serialize throws, so this packet is
 * inbound only.
 */
using System;

[Serializable]
public class PKQueryReadPacket : BaseNormalPacket
{
	private PKHistoryEventItem[] _pkQueryArray;

	private short _uNum;

	[NonSerialized]
	private static int MAX_PKLIST_COUNT = 255;

	public PKQueryReadPacket()
		: base(CommandType.CommandCode4114)
	{
		_uNum = 0;
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	/// <summary>
	/// A count above 255 throws before anything is allocated. A negative count fails at the array
	/// allocation.
	/// </summary>
	public override void Deserialize(ReadStream stream)
	{
		_uNum = stream.Read(_uNum);
		if (_uNum > MAX_PKLIST_COUNT)
		{
			throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
		}
		_pkQueryArray = new PKHistoryEventItem[_uNum];
		for (int i = 0; i < _uNum; i++)
		{
			_pkQueryArray[i] = new PKHistoryEventItem();
			// Each item reads its own bytes from the shared stream, so the next item starts where
			// this one ends.
			_pkQueryArray[i].Deserialize(stream);
		}
	}

	public virtual PKHistoryEventItem[] GetPkQueryArray()
	{
		// Null until Deserialize has run.
		return _pkQueryArray;
	}
}
