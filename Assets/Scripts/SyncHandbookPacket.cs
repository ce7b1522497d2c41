using System;

/// <summary>
/// The meta ids of every item the player has ever owned.
/// </summary>
[Serializable]
public class SyncHandbookPacket : BaseNormalPacket
{
	private int[] _acquiredIds;

	public SyncHandbookPacket()
		: base(CommandType.CommandCode102)
	{
	}

	public override void Deserialize(ReadStream stream)
	{
		short acquiredIdsCount = stream.Read((short)0);
		_acquiredIds = new int[acquiredIdsCount];
		for (int i = 0; i < acquiredIdsCount; i++)
		{
			_acquiredIds[i] = stream.Read(_acquiredIds[i]);
		}
	}

	public virtual int[] GetAcquiredIds()
	{
		return _acquiredIds;
	}
}
