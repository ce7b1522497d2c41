/*
 * Holds suit equipment as three parallel lists (suit index, equipped flag and slot uids) kept
 * aligned by index. Deserialize appends what it reads to these lists, and AddSuit appends or
 * replaces entries. Serialize writes the current suit and every entry back in the same layout,
 * using byte counts. GetEquipUids flattens the ragged uid arrays into a rectangular grid.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The current suit, then per suit its index, whether it is equipped and the uids of its slots.
/// </summary>
[Serializable]
public class SyncEquipedItemExPacket : BaseNormalPacket
{
	private byte _currentSuit;

	private List<int> _suitIds;

	private List<byte> _flags;

	private List<int[]> _uids;

	public SyncEquipedItemExPacket()
		: base(CommandType.CommandCode141)
	{
		_suitIds = new List<int>();
		_flags = new List<byte>();
		_uids = new List<int[]>();
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_currentSuit);
		stream.Write((byte)_suitIds.Count);
		for (int i = 0; i < _suitIds.Count; i++)
		{
			// Suit ids are held as int but written as one byte, so only values 0 to 255 survive a
			// round trip.
			stream.Write((byte)_suitIds[i]);
			stream.Write(_flags[i]);
			stream.Write((byte)_uids[i].Length);
			for (int k = 0; k < _uids[i].Length; k++)
			{
				stream.Write(_uids[i][k]);
			}
		}
	}

	public override void Deserialize(ReadStream stream)
	{
		_currentSuit = stream.Read(_currentSuit);
		byte count = stream.Read((byte)0);
		for (int i = 0; i < count; i++)
		{
			byte suitId = stream.Read((byte)0);
			byte flag = stream.Read((byte)0);
			// The uid count byte is read here and only sizes the array; it is not kept.
			int[] uids = new int[stream.Read((byte)0)];
			for (int k = 0; k < uids.Length; k++)
			{
				uids[k] = stream.Read(0);
			}
			_suitIds.Add(suitId);
			_flags.Add(flag);
			_uids.Add(uids);
		}
	}

	public virtual int GetSuitCount()
	{
		return _suitIds.Count;
	}

	public virtual int[] GetSuitIds()
	{
		return _suitIds.ToArray();
	}

	public virtual byte[] GetEquipedFlags()
	{
		return _flags.ToArray();
	}

	public virtual void SetCurrentSuitIndex(int index)
	{
		_currentSuit = (byte)index;
	}

	/// <summary>
	/// Queues a suit; a suit added twice keeps the later uids.
	/// </summary>
	public virtual void AddSuit(byte suitIndex, byte equipmentCount, int[] uids)
	{
		// Slots are sized by equipmentCount: extra uids are dropped and missing ones stay 0. For
		// example, count 4 with uids {7, 9} gives {7, 9, 0, 0}.
		int[] slots = new int[equipmentCount];
		System.Array.Copy(uids, slots, Math.Min(uids.Length, slots.Length));
		int at = _suitIds.IndexOf(suitIndex);
		if (at >= 0)
		{
			_uids[at] = slots;
			return;
		}
		_suitIds.Add(suitIndex);
		// A new suit is always flagged 1; a replaced suit keeps its earlier flag.
		_flags.Add((byte)1);
		_uids.Add(slots);
	}

	public virtual int[,] GetEquipUids()
	{
		// Width is the longest uid array, and shorter rows are padded with 0. For example, rows of
		// 3 and 5 uids give a 2 by 5 grid.
		int width = 0;
		for (int i = 0; i < _uids.Count; i++)
		{
			width = Math.Max(width, _uids[i].Length);
		}
		int[,] uids = new int[_uids.Count, width];
		for (int i = 0; i < _uids.Count; i++)
		{
			for (int k = 0; k < _uids[i].Length; k++)
			{
				uids[i, k] = _uids[i][k];
			}
		}
		return uids;
	}
}
