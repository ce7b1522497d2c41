/*
 * Decodes the server's per-stage bonus states: a byte count, then all stage ids, then all states,
 * each array the count long and read in that order. Serializing throws, so this packet is only
 * received.
 */
using System;

[Serializable]
public class SyncStageBonusReadPacket : BaseNormalPacket
{
	private byte _count;

	private int[] _stageIds;

	private byte[] _states;

	public SyncStageBonusReadPacket()
		: base(CommandType.CommandCode100)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		// The count is one byte, so there are 0 to 255 entries; a count of 0 leaves both arrays
		// empty.
		_count = stream.Read(_count);
		_stageIds = new int[_count];
		for (int i = 0; i < _count; i++)
		{
			_stageIds[i] = stream.Read(_stageIds[i]);
		}
		_states = new byte[_count];
		for (int i = 0; i < _count; i++)
		{
			_states[i] = stream.Read(_states[i]);
		}
	}

	public virtual int GetCount()
	{
		return _count;
	}

	public virtual int GetStageId(int index)
	{
		return _stageIds[index];
	}

	public virtual int GetState(int index)
	{
		return _states[index];
	}
}
