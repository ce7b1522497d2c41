/*
 * Reads the suggested communities: a result byte, a count byte, then that many communities, each
 * parsed by SearchCommunityReadPacket.ReadCommunity.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class CommunitySuggestReadPacket : BaseNormalPacket
{
	private byte _result;

	private byte _count;

	private List<CommunityItem> _communities;

	public CommunitySuggestReadPacket()
		: base(CommandType.CommandCode126)
	{
	}

	public override void Deserialize(ReadStream stream)
	{
		_result = stream.Read(_result);
		_count = stream.Read(_count);
		_communities = new List<CommunityItem>();
		// The count is a byte, so at most 255 entries are read, and a count of 0 leaves an empty
		// list.
		for (int i = 0; i < _count; i++)
		{
			_communities.Add(SearchCommunityReadPacket.ReadCommunity(stream));
		}
	}

	public virtual byte GetResult()
	{
		return _result;
	}

	/// <summary>
	/// Null until Deserialize has run.
	/// </summary>
	public virtual List<CommunityItem> GetCommunities()
	{
		return _communities;
	}

	[NonSerialized]
	public static int ResultSuccess = 0;

	[NonSerialized]
	public static int ResultNotExist = 1;

	[NonSerialized]
	public static int ResultUnknown = 2;
}
