/*
 * Incoming rank page: a rank type byte, the player's own rank, a rank percent, then the ranked
 * players. The players are read with SyncWorldBossRankReadPacket.ReadRankPlayers, so the list
 * shares that packet's format. Each getter returns the stored value as read.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SyncInsideWorldRankReadPacket : BaseNormalPacket
{
	private byte _rankType;

	private int _selfRank;

	private int _rankPercent;

	private List<RankPlayerItem> _rankPlayers;

	public SyncInsideWorldRankReadPacket()
		: base(CommandType.CommandCode192)
	{
	}

	public override void Deserialize(ReadStream stream)
	{
		_rankType = stream.Read(_rankType);
		_selfRank = stream.Read(_selfRank);
		_rankPercent = stream.Read(_rankPercent);
		_rankPlayers = SyncWorldBossRankReadPacket.ReadRankPlayers(stream);
	}

	public virtual int GetRankType()
	{
		return _rankType;
	}

	public virtual int GetSelfRank()
	{
		return _selfRank;
	}

	public virtual int GetRankPercent()
	{
		return _rankPercent;
	}

	public virtual List<RankPlayerItem> GetRankPlayers()
	{
		return _rankPlayers;
	}
}
