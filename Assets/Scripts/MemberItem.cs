using System;

/// <summary>
/// One member of a guild as the server sends it: who the player is, their place in the guild and
/// their progress in the guild levels, and the times of their last activity and reward.
/// </summary>
[Serializable]
public class MemberItem
{
	private int _playerId;

	private string _nickName;

	private int _level;

	private int _iconId;

	private int _vipLevel;

	private int _position;

	private int _power;

	private int _progressNum;

	private int _currentLevelId;

	private int _lastActiveTime;

	private int _latestGetRewardTime;

	private int _lastAssistTime;

	private int _lastPvPTime;

	public MemberItem(int playerId, string nickName, int level, int iconId, int vipLevel, int position, int power, int progressNum, int currentLevelId, int lastActiveTime)
	{
		_playerId = playerId;
		_nickName = nickName;
		_level = level;
		_iconId = iconId;
		_vipLevel = vipLevel;
		_position = position;
		_power = power;
		_progressNum = progressNum;
		_currentLevelId = currentLevelId;
		_lastActiveTime = lastActiveTime;
		_latestGetRewardTime = 0;
	}

	public virtual int GetPlayerId()
	{
		return _playerId;
	}

	public virtual string GetNickName()
	{
		return _nickName;
	}

	public virtual int GetLevel()
	{
		return _level;
	}

	public virtual int GetIconId()
	{
		return _iconId;
	}

	public virtual int GetVipLevel()
	{
		return _vipLevel;
	}

	/// <summary>
	/// The member's place in the guild: CommunityGeneralLogicData.FirstTypeId for the leader,
	/// SecondTypeId for an elder, ThirdTypeId for a plain member.
	/// </summary>
	public virtual int GetPosition()
	{
		return _position;
	}

	/// <summary>
	/// The title shown above the name: the leader's and elders' titles, none for plain members.
	/// </summary>
	public virtual string GetTitle()
	{
		if (_position == CommunityGeneralLogicData.FirstTypeId)
			return LocalizationGeneralLogicData.GetText(LeaderTitleTextId);
		if (_position == CommunityGeneralLogicData.SecondTypeId)
			return LocalizationGeneralLogicData.GetText(ElderTitleTextId);
		return string.Empty;
	}

	public virtual int getPower()
	{
		return _power;
	}

	/// <summary>
	/// How many guild levels the member has cleared.
	/// </summary>
	public virtual int GetProgressNum()
	{
		return _progressNum;
	}

	public virtual int GetCurrentLevelId()
	{
		return _currentLevelId;
	}

	public virtual int GetLastActiveTime()
	{
		return _lastActiveTime;
	}

	public virtual int GetLatestGetRewardTime()
	{
		return _latestGetRewardTime;
	}

	public virtual void SetLatestGetRewardTime(int time)
	{
		_latestGetRewardTime = time;
	}

	public virtual void SetLastAssistTime(int time)
	{
		_lastAssistTime = time;
	}

	public virtual void SetLastPvPTime(int time)
	{
		_lastPvPTime = time;
	}

	[NonSerialized]
	private static int LeaderTitleTextId = 10476;

	[NonSerialized]
	private static int ElderTitleTextId = 10477;
}
