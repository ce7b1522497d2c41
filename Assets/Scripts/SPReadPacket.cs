/*
 * Reads a byte count, then all switch ids as bytes, then all their short values, into two parallel
 * arrays in which index i pairs an id with its value. Sending throws.
 */
using System;

[Serializable]
public class SPReadPacket : BaseNormalPacket
{
	private byte _count;

	private byte[] _spIds;

	private short[] _spValues;

	public SPReadPacket()
		: base(CommandType.CommandCode17)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		// The count is a byte, so at most 255 pairs are read.
		_count = stream.Read(_count);
		_spIds = new byte[_count];
		for (int i = 0; i < _count; i++)
		{
			_spIds[i] = stream.Read(_spIds[i]);
		}
		_spValues = new short[_count];
		for (int i = 0; i < _count; i++)
		{
			_spValues[i] = stream.Read(_spValues[i]);
		}
	}

	public virtual byte[] GetSpIds()
	{
		return _spIds;
	}

	public virtual short[] GetSpValues()
	{
		return _spValues;
	}
}
