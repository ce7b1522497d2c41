/*
 * Receive-only packet. It reads the header fields, then a one-byte level count, then four blocks
 * of that length: all level ids, then all flags, then all stage ids, then all damages. The
 * hard-mode byte comes last.
 */
using System;

/// <summary>
/// The community levels of this period: its index, area, stage, boss health, then per level the
/// id, state, start stage and damage dealt, and last the hard-mode flag.
/// </summary>
[Serializable]
public class GetCommunityLevelReadPacket : BaseNormalPacket
{
	private int _levelIndex;

	private byte _levelType;

	private byte _currentStage;

	private int _bossHp;

	private int _maxBossHp;

	private byte _count;

	private short[] _levelIds;

	private byte[] _levelFlags;

	private short[] _stageIds;

	private int[] _damages;

	private byte _hardMode;

	public GetCommunityLevelReadPacket()
		: base((short)CommandType.CommandCode177)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_levelIndex = stream.Read(_levelIndex);
		_levelType = stream.Read(_levelType);
		_currentStage = stream.Read(_currentStage);
		_bossHp = stream.Read(_bossHp);
		_maxBossHp = stream.Read(_maxBossHp);
		_count = stream.Read(_count);
		// The blocks are parallel. With a count of 2, the stream holds id0, id1, flag0, flag1,
		// stage0, stage1, damage0, damage1, and index i in each array describes the same level.
		_levelIds = new short[_count];
		for (int i = 0; i < _count; i++)
		{
			_levelIds[i] = stream.Read(_levelIds[i]);
		}
		_levelFlags = new byte[_count];
		for (int i = 0; i < _count; i++)
		{
			_levelFlags[i] = stream.Read(_levelFlags[i]);
		}
		_stageIds = new short[_count];
		for (int i = 0; i < _count; i++)
		{
			_stageIds[i] = stream.Read(_stageIds[i]);
		}
		_damages = new int[_count];
		for (int i = 0; i < _count; i++)
		{
			_damages[i] = stream.Read(_damages[i]);
		}
		// The hard-mode byte follows the last damage block, so every block must be read in full
		// first.
		_hardMode = stream.Read(_hardMode);
	}

	public virtual int GetLevelIndex()
	{
		return _levelIndex;
	}

	public virtual byte GetCommunityLevelType()
	{
		return _levelType;
	}

	public virtual byte GetCurrentStage()
	{
		return _currentStage;
	}

	public virtual int GetBossHp()
	{
		return _bossHp;
	}

	public virtual int GetMaxBossHp()
	{
		return _maxBossHp;
	}

	public virtual short[] GetLevelIds()
	{
		// The getters return the stored arrays themselves, so a caller's changes show up in this
		// packet.
		return _levelIds;
	}

	public virtual byte[] GetLevelFlags()
	{
		return _levelFlags;
	}

	public virtual short[] GetStageIds()
	{
		return _stageIds;
	}

	public virtual int[] GetDamages()
	{
		return _damages;
	}

	public virtual byte GetHardMode()
	{
		return _hardMode;
	}

	/// <summary>
	/// Byte constants 0 to 3, kept as public statics for other code to compare against.
	/// </summary>
	[NonSerialized]
	public static byte STATE_DEFAULT = 0;

	[NonSerialized]
	public static byte mgr = 1;

	[NonSerialized]
	public static byte mCommunityActiveResultRaidTime = 2;

	[NonSerialized]
	public static byte AREA_BOSS_STAGE = 3;
}
