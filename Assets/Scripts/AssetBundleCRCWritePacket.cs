/*
 * Sends a uint of flags as an int. The unchecked cast keeps every bit, so 0xFFFFFFFF goes out as
 * -1.
 */
using System;

[Serializable]
public class AssetBundleCRCWritePacket : BaseNormalPacket
{
	private int _flags;

	public AssetBundleCRCWritePacket(uint flags)
		: base(CommandType.CommandCode97)
	{
		_flags = unchecked((int)flags);
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_flags);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
