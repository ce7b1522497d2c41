using System;

/// <summary>
/// The levels' sync: which stage groups it covers (a flag of bits, 0 for all), then per level its
/// id (numbered across the modes), its state in that mode, its count, its progress and its event.
/// </summary>
[Serializable]
public class SyncLevelDataPacket : BaseNormalPacket
{
	private int _flag;

	private short _count;

	private short[] _levelIds;

	private byte[] _bossIndicators;

	private byte[] _speeds;

	private byte[] _proceedPercents;

	private int[] _eventIds;

	public SyncLevelDataPacket()
		: base(CommandType.CommandCode140)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_flag = stream.Read(_flag);
		_count = stream.Read(_count);
		_levelIds = new short[_count];
		_bossIndicators = new byte[_count];
		_speeds = new byte[_count];
		_proceedPercents = new byte[_count];
		_eventIds = new int[_count];
		for (int i = 0; i < _count; i++)
		{
			_levelIds[i] = stream.Read(_levelIds[i]);
			_bossIndicators[i] = stream.Read(_bossIndicators[i]);
			_speeds[i] = stream.Read(_speeds[i]);
			_proceedPercents[i] = stream.Read(_proceedPercents[i]);
			_eventIds[i] = stream.Read(_eventIds[i]);
		}
	}

	public virtual int GetFlag()
	{
		return _flag;
	}

	public virtual short[] GetLevelIds()
	{
		return _levelIds;
	}

	public virtual byte[] GetBossIndicators()
	{
		return _bossIndicators;
	}

	public virtual byte[] GetSpeeds()
	{
		return _speeds;
	}

	public virtual byte[] GetProceedPercents()
	{
		return _proceedPercents;
	}

	public virtual int[] GetEventIds()
	{
		return _eventIds;
	}
}
