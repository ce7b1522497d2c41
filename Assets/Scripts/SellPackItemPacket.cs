/*
 * Gathers item uids through AddItem, and Serialize writes them as a two-byte count followed by
 * each uid in the order they were added.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SellPackItemPacket : BaseNormalPacket
{
	private List<int> _uids;

	public SellPackItemPacket()
		: base(CommandType.CommandCode47)
	{
		_uids = new List<int>();
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write((short)_uids.Count);
		for (int i = 0; i < _uids.Count; i++)
		{
			stream.Write(_uids[i]);
		}
	}

	public virtual void AddItem(int uid)
	{
		_uids.Add(uid);
	}
}
