/*
 * Receive-only packet. It reads a result byte and a badge count, then all badge ids, then all
 * their levels, then a separate one-byte count of badge-level thresholds with those ints.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The badges of the community with their levels, then the contribution each badge level needs.
/// </summary>
[Serializable]
public class GetBadgeListReadPacket : BaseNormalPacket
{
	private byte _result;

	private byte _count;

	private short[] _badgeIds;

	private byte[] _levels;

	private int[] _badgeLevels;

	public GetBadgeListReadPacket()
		: base(CommandType.CommandCode147)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_result = stream.Read(_result);
		_count = stream.Read(_count);
		// Ids and levels are stored as two parallel blocks, so entry i of each belongs to the same
		// badge.
		_badgeIds = new short[_count];
		for (int i = 0; i < _count; i++)
		{
			_badgeIds[i] = stream.Read(_badgeIds[i]);
		}
		_levels = new byte[_count];
		for (int i = 0; i < _count; i++)
		{
			_levels[i] = stream.Read(_levels[i]);
		}
		// The threshold list has its own count and does not depend on the badge count.
		byte badgeLevelsCount = stream.Read((byte)0);
		_badgeLevels = new int[badgeLevelsCount];
		for (int i = 0; i < badgeLevelsCount; i++)
		{
			_badgeLevels[i] = stream.Read(_badgeLevels[i]);
		}
	}

	public virtual byte GetResult()
	{
		return _result;
	}

	public virtual List<int> GetBadgeLevels()
	{
		// Returns a new copy each call. It must only be called after Deserialize, since the array
		// is null before that.
		return new List<int>(_badgeLevels);
	}

	public virtual List<BadgeItem> GetBadges()
	{
		List<BadgeItem> badges = new List<BadgeItem>();
		for (int i = 0; i < _count; i++)
		{
			// Pairs the id and level at the same index into one item.
			badges.Add(new BadgeItem(_badgeIds[i], _levels[i]));
		}
		return badges;
	}

	[NonSerialized]
	public static int ResultSuccess = 0;
}
