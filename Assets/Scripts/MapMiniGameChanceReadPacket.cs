/*
 * Holds one byte count of chances received from the server. Serialize throws, so this packet can
 * only be read, never sent.
 */
using System;

[Serializable]
public class MapMiniGameChanceReadPacket : BaseNormalPacket
{
	private byte _chances;

	public MapMiniGameChanceReadPacket()
		: base(CommandType.max)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_chances = stream.Read(_chances);
	}

	public virtual int GetChances()
	{
		return _chances;
	}
}
