/*
 * Reads a byte count bounded at 100, then that many int user IDs. It can count how many of those
 * IDs have no match among the locally known friends.
 */
using System;

[Serializable]
public class QueryFriendListReadPacket : BaseNormalPacket
{
	private byte _count;

	private int[] _uid;

	[NonSerialized]
	private static short FRIEND_LIST_COUNT_MAX_LEN = 100;

	public QueryFriendListReadPacket()
		: base(CommandType.CommandCode40)
	{
		_count = 0;
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_count = stream.Read(_count, FRIEND_LIST_COUNT_MAX_LEN);
		_uid = new int[_count];
		for (int i = 0; i < _count; i++)
		{
			_uid[i] = stream.Read(_uid[i]);
		}
	}

	public virtual int CountFriends()
	{
		// Counts the IDs for which FriendGeneralLogicV2.FindFriend returns null; for example, 5
		// IDs with 2 found gives 3. Before Deserialize, _count is 0, so the result is 0.
		int num = 0;
		for (int i = 0; i < _count; i++)
		{
			if (FriendGeneralLogicV2.FindFriend(_uid[i]) == null)
			{
				num++;
			}
		}
		return num;
	}
}
