/*
 * Reads one int rank from the server. It stays 0 until Deserialize runs, and the packet cannot be
 * serialized.
 */
using System;

[Serializable]
public class PKResultReadPacket : BaseNormalPacket
{
	private int _uRank;

	public PKResultReadPacket()
		: base(CommandType.CommandCode4112)
	{
		_uRank = 0;
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_uRank = stream.Read(_uRank);
	}

	public virtual int GetRank()
	{
		return _uRank;
	}
}
