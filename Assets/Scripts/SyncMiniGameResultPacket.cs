/*
 * Incoming mini game result read as a result type byte, a reward type byte and an int reward
 * count; the getters widen the two bytes to int.
 */
using System;

[Serializable]
public class SyncMiniGameResultPacket : BaseNormalPacket
{
	private byte _resultType;

	private byte _rewardType;

	private int _rewardCount;

	public SyncMiniGameResultPacket()
		: base(CommandType.CommandCode162)
	{
	}

	public override void Deserialize(ReadStream stream)
	{
		_resultType = stream.Read(_resultType);
		_rewardType = stream.Read(_rewardType);
		_rewardCount = stream.Read(_rewardCount);
	}

	public virtual int GetResultType()
	{
		return _resultType;
	}

	public virtual int GetRewardType()
	{
		return _rewardType;
	}

	public virtual int GetRewardCount()
	{
		return _rewardCount;
	}
}
