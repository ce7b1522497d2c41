/*
 * Incoming fight counts: a short count, then that many interleaved pairs of a short level id and a
 * short fight count. The pairs are split into two lists that line up by index.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SyncLevelFightCountInfoReadPacket : BaseNormalPacket
{
	private List<short> _levelIds;

	private List<short> _fightCounts;

	public SyncLevelFightCountInfoReadPacket()
		: base(CommandType.CommandCode190)
	{
	}

	public override void Deserialize(ReadStream stream)
	{
		short count = stream.Read((short)0);
		_levelIds = new List<short>();
		_fightCounts = new List<short>();
		for (int i = 0; i < count; i++)
		{
			// Within each pair the id is read before the count; swapping these two reads would mix
			// up the lists.
			_levelIds.Add(stream.Read((short)0));
			_fightCounts.Add(stream.Read((short)0));
		}
	}

	public virtual List<short> GetLevelIds()
	{
		return _levelIds;
	}

	public virtual List<short> GetFightCounts()
	{
		return _fightCounts;
	}
}
