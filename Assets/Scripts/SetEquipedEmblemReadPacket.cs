/*
 * Reads one result byte after an emblem is set; GetResult widens it to an int for comparison with
 * ResultSuccess (0) or ResultFailed (1). Writing this packet throws.
 */
using System;

[Serializable]
public class SetEquipedEmblemReadPacket : BaseNormalPacket
{
	private byte _result;

	public SetEquipedEmblemReadPacket()
		: base(CommandType.CommandCode208)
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

	public virtual int GetResult()
	{
		return _result;
	}

	[NonSerialized]
	public static int ResultSuccess = 0;

	[NonSerialized]
	public static int ResultFailed = 1;
}
