/*
 * Reads a short entry count, then win count, lose count and rank, then that many history entries.
 */
using System;

[Serializable]
public class GetPvPLogReadPacket : BaseNormalPacket
{
	private short _count;

	private int _winCount;

	private int _loseCount;

	private int _rank;

	private PKHistoryEventItem[] _logs;

	public GetPvPLogReadPacket()
		: base((short)CommandType.CommandCode171)
	{
	}

	public override void Deserialize(ReadStream stream)
	{
		_count = stream.Read(_count);
		_winCount = stream.Read(_winCount);
		_loseCount = stream.Read(_loseCount);
		_rank = stream.Read(_rank);
		_logs = new PKHistoryEventItem[_count];
		for (int i = 0; i < _count; i++)
		{
			_logs[i] = new PKHistoryEventItem();
			// Each entry reads its own fields from the stream in turn, so the entries' layout
			// decides where the next one starts.
			_logs[i].Deserialize(stream);
		}
	}

	public virtual int GetCount()
	{
		return _count;
	}

	public virtual int GetWinCount()
	{
		return _winCount;
	}

	public virtual int GetLoseCount()
	{
		return _loseCount;
	}

	public virtual int GetRank()
	{
		return _rank;
	}

	public virtual PKHistoryEventItem[] GetLogs()
	{
		return _logs;
	}
}
