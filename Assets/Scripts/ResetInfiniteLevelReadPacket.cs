/*
 * Receives one result byte and reports success only when that byte is zero; sending throws.
 */
using System;

[Serializable]
public class ResetInfiniteLevelReadPacket : BaseNormalPacket
{
	private byte _result;

	public ResetInfiniteLevelReadPacket()
		: base((short)CommandType.CommandCode173)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_result = stream.Read(_result);
	}

	/// <summary>
	/// Any nonzero byte, 1 through 255, counts as failure.
	/// </summary>
	public virtual bool IsSuccess()
	{
		return _result == 0;
	}
}
