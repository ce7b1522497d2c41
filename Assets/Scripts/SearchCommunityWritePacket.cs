/*
 * Stores a key and a search type narrowed to one byte, and Serialize writes the int key and then
 * that byte; this packet is only sent, so reading one throws.
 */
using System;

/// <summary>
/// The key is a community id or, with SEARCH_TYPE_PUBLIC_CODE, the public code.
/// </summary>
[Serializable]
public class SearchCommunityWritePacket : BaseNormalPacket
{
	private int _key;

	private byte _searchType;

	public SearchCommunityWritePacket(int key, int searchType)
		: base(CommandType.CommandCode110)
	{
		_key = key;
		// Only the low eight bits survive the cast, so a search type of 258 would go out as 2.
		_searchType = (byte)searchType;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_key);
		stream.Write(_searchType);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	[NonSerialized]
	public static int SearchById = 1;

	[NonSerialized]
	public static int SEARCH_TYPE_PUBLIC_CODE = 2;

	[NonSerialized]
	public static int MESSAGE_TYPE_DIRECTLY_FROM_ID = 3;
}
