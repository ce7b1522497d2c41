/*
 * Reads a result byte, a one-byte count, that many community records through
 * SearchCommunityReadPacket.ReadCommunity, and then an int for the player's own rank.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class GetCommunityLevelFinishRankListReadPacket : BaseNormalPacket
{
	private byte _result;

	private byte _count;

	private List<CommunityItem> _rankList;

	private int _selfRank;

	public GetCommunityLevelFinishRankListReadPacket()
		: base((short)CommandType.CommandCode179)
	{
	}

	public override void Deserialize(ReadStream stream)
	{
		_result = stream.Read(_result);
		_count = stream.Read(_count);
		_rankList = new List<CommunityItem>();
		for (int i = 0; i < _count; i++)
		{
			_rankList.Add(SearchCommunityReadPacket.ReadCommunity(stream));
		}
		// The own rank comes after the whole list, so every record has to be read before it can be
		// reached.
		_selfRank = stream.Read(_selfRank);
	}

	public virtual byte GetResult()
	{
		return _result;
	}

	public virtual List<CommunityItem> GetRankList()
	{
		return _rankList;
	}

	public virtual int GetSelfRank()
	{
		return _selfRank;
	}

	[NonSerialized]
	public static int ResultSuccess = 0;

	[NonSerialized]
	public static int ResultUnavailable = 1;

	[NonSerialized]
	public static int ResultUnknown = 2;
}
