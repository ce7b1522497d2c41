/*
 * Reads seven fields in a fixed order into private fields that the getters return unchanged. The
 * nickname is kept as raw data and converted to text on each GetNickName call. Serialize throws,
 * so the packet is only received.
 */
using System;

/// <summary>
/// The server's answer to QueryPlayDataWritePacket: the player's level, experience, coins, friend
/// points, nickname and story progress, in that order.
/// </summary>
[Serializable]
public class QueryPlayerDataReadPacket : BaseNormalPacket
{
	private int _expLevel;

	private int _expForNextLevel;

	private int _hardCoins;

	private int _softCoins;

	private int _friendPoint;

	private DATA_STRING _nickName;

	private int _storyProgress;

	public QueryPlayerDataReadPacket()
		: base(CommandType.CommandCode57)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_expLevel = stream.Read(_expLevel);
		_expForNextLevel = stream.Read(_expForNextLevel);
		_hardCoins = stream.Read(_hardCoins);
		_softCoins = stream.Read(_softCoins);
		_friendPoint = stream.Read(_friendPoint);
		// The nickname length is capped at GetPlayerMetaReadPacket.NICKNAME_MAX_LEN; a longer
		// length prefix makes ReadStream throw before story progress is read.
		_nickName = stream.Read(new DATA_STRING(GetPlayerMetaReadPacket.NICKNAME_MAX_LEN));
		_storyProgress = stream.Read(_storyProgress);
	}

	public virtual int GetExpLevel()
	{
		return _expLevel;
	}

	public virtual int GetExpForNextLevel()
	{
		return _expForNextLevel;
	}

	public virtual int GetHardCoins()
	{
		return _hardCoins;
	}

	public virtual int GetSoftCoins()
	{
		return _softCoins;
	}

	public virtual int GetFriendPoint()
	{
		return _friendPoint;
	}

	public virtual string GetNickName()
	{
		return ToText(_nickName);
	}

	public virtual int GetStoryProgress()
	{
		return _storyProgress;
	}
}
