/*
 * Reads a world boss ranking: the rank type, the player's own rank, then a counted player list
 * decoded by ReadRankPlayers. That method is public and static, so it can read any ReadStream
 * positioned at such a list.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SyncWorldBossRankReadPacket : BaseNormalPacket
{
	private byte _rankType;

	private int _selfRank;

	private List<RankPlayerItem> _rankPlayers;

	public SyncWorldBossRankReadPacket()
		: base(CommandType.CommandCode184)
	{
	}

	public override void Deserialize(ReadStream stream)
	{
		_rankType = stream.Read(_rankType);
		_selfRank = stream.Read(_selfRank);
		_rankPlayers = ReadRankPlayers(stream);
	}

	public virtual int GetRankType()
	{
		return _rankType;
	}

	public virtual int GetSelfRank()
	{
		return _selfRank;
	}

	public virtual List<RankPlayerItem> GetRankPlayers()
	{
		return _rankPlayers;
	}

	/// <summary>
	/// A counted list of ranked players: id, nickname, rank and score.
	/// </summary>
	public static List<RankPlayerItem> ReadRankPlayers(ReadStream stream)
	{
		List<RankPlayerItem> players = new List<RankPlayerItem>();
		// The count is a single byte, so the list holds at most 255 players. Each entry is read as
		// id, name, rank and score, in that order.
		byte count = stream.Read((byte)0);
		for (int i = 0; i < count; i++)
		{
			int playerId = stream.Read(0);
			string name = ToText(stream.Read(new DATA_STRING(GetPlayerMetaReadPacket.NICKNAME_MAX_LEN)));
			int rank = stream.Read(0);
			int score = stream.Read(0);
			players.Add(new RankPlayerItem(playerId, name, rank, score));
		}
		return players;
	}
}
