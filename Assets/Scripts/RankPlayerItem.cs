using System;

/// <summary>
/// One row of a ranking: the player, their name, their rank and the score that placed them.
/// </summary>
[Serializable]
public class RankPlayerItem
{
	private int _playerId;

	private string _name;

	private int _rank;

	private int _score;

	public RankPlayerItem(int playerId, string name, int rank, int score)
	{
		_playerId = playerId;
		_name = name;
		_rank = rank;
		_score = score;
	}

	public virtual int GetPlayerId()
	{
		return _playerId;
	}

	public virtual string GetName()
	{
		return _name;
	}

	public virtual int GetRank()
	{
		return _rank;
	}

	public virtual int GetScore()
	{
		return _score;
	}
}
