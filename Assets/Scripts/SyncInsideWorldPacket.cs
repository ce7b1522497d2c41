using System;

/// <summary>
/// The player's inside world: whether it is enabled, the world line, the world tier, the chapter
/// chosen and the coins held.
/// </summary>
[Serializable]
public class SyncInsideWorldPacket : BaseNormalPacket
{
	private byte _enabled;

	private int _worldLine;

	private int _worldTier;

	private int _chapter;

	private int _coin;

	public SyncInsideWorldPacket()
		: base(CommandType.CommandCode187)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_enabled = stream.Read(_enabled);
		_worldLine = stream.Read(_worldLine);
		_worldTier = stream.Read(_worldTier);
		_chapter = stream.Read(_chapter);
		_coin = stream.Read(_coin);
	}

	public virtual bool IsEnabled()
	{
		return _enabled != 0;
	}

	public virtual int GetWorldLine()
	{
		return _worldLine;
	}

	public virtual int GetWorldTier()
	{
		return _worldTier;
	}

	public virtual int GetChapter()
	{
		return _chapter;
	}

	public virtual int GetCoin()
	{
		return _coin;
	}
}
