/*
 * Incoming achievement list. Deserialize reads a byte count, then three parallel arrays in order:
 * all ids, then all states, then all progress values. Index i of each getter therefore describes
 * the same achievement. Serialize throws.
 */
using System;

[Serializable]
public class SyncAchievementPacket : BaseNormalPacket
{
	private byte _count;

	private short[] _ids;

	private byte[] _states;

	private int[] _progress;

	public SyncAchievementPacket()
		: base(CommandType.CommandCode91)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		// A byte count caps the list at 255 entries.
		_count = stream.Read(_count);
		_ids = new short[_count];
		for (int i = 0; i < _count; i++)
		{
			_ids[i] = stream.Read(_ids[i]);
		}
		_states = new byte[_count];
		for (int i = 0; i < _count; i++)
		{
			_states[i] = stream.Read(_states[i]);
		}
		_progress = new int[_count];
		for (int i = 0; i < _count; i++)
		{
			_progress[i] = stream.Read(_progress[i]);
		}
	}

	public virtual short[] GetIds()
	{
		return _ids;
	}

	public virtual byte[] GetStates()
	{
		return _states;
	}

	public virtual int[] GetProgress()
	{
		return _progress;
	}
}
