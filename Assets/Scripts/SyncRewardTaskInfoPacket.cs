/*
 * Incoming reward task list: an int refresh time, a byte count, then all task ids followed by all
 * states. Entries pair by index across GetTaskIds and GetStates. Serialize throws.
 */
using System;

[Serializable]
public class SyncRewardTaskInfoPacket : BaseNormalPacket
{
	private int _refreshTime;

	private byte _count;

	private short[] _taskIds;

	private byte[] _states;

	public SyncRewardTaskInfoPacket()
		: base(CommandType.CommandCode154)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_refreshTime = stream.Read(_refreshTime);
		_count = stream.Read(_count);
		// The byte count caps the list at 255 tasks, and every id is read before any state.
		_taskIds = new short[_count];
		for (int i = 0; i < _count; i++)
		{
			_taskIds[i] = stream.Read(_taskIds[i]);
		}
		_states = new byte[_count];
		for (int i = 0; i < _count; i++)
		{
			_states[i] = stream.Read(_states[i]);
		}
	}

	public virtual short[] GetTaskIds()
	{
		return _taskIds;
	}

	public virtual byte[] GetStates()
	{
		return _states;
	}

	public virtual int GetRefreshTime()
	{
		return _refreshTime;
	}
}
