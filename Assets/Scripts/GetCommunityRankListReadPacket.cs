/*
 * Reads a result byte, the rank type, a one-byte count, and then that many community records
 * through SearchCommunityReadPacket.ReadCommunity, the same reader the finish-rank list uses.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class GetCommunityRankListReadPacket : BaseNormalPacket
{
	private byte _result;

	private byte _rankType;

	private byte _count;

	private List<CommunityItem> _rankList;

	public GetCommunityRankListReadPacket()
		: base(CommandType.CommandCode138)
	{
	}

	public override void Deserialize(ReadStream stream)
	{
		_result = stream.Read(_result);
		_rankType = stream.Read(_rankType);
		_count = stream.Read(_count);
		_rankList = new List<CommunityItem>();
		for (int i = 0; i < _count; i++)
		{
			_rankList.Add(SearchCommunityReadPacket.ReadCommunity(stream));
		}
	}

	public virtual byte GetResult()
	{
		return _result;
	}

	/// <summary>
	/// The rank type is stored as a byte and widened to int here.
	/// </summary>
	public virtual int GetRankType()
	{
		return _rankType;
	}

	public virtual List<CommunityItem> GetRankList()
	{
		return _rankList;
	}

	/// <summary>
	/// Result codes 0 to 3.
	/// </summary>
	[NonSerialized]
	public static int ResultSuccess = 0;

	[NonSerialized]
	public static int ResultNoPermission = 1;

	[NonSerialized]
	public static int ResultUnavailable = 2;

	[NonSerialized]
	public static int ResultUnknown = 3;
}
