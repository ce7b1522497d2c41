/*
 * Relive check that sends one byte and reads back one result byte, where 0 matches ResultSuccess.
 */
using System;

[Serializable]
public class VerifyPlayerRelivePacket : BaseNormalPacket
{
	private byte _relive;

	private byte _result;

	public static int ResultSuccess = 0;

	/// <summary>
	/// Parameterless form for the reply, filled in by Deserialize.
	/// </summary>
	public VerifyPlayerRelivePacket()
		: base(CommandType.CommandCode71)
	{
	}

	public VerifyPlayerRelivePacket(byte relive)
		: base(CommandType.CommandCode71)
	{
		_relive = relive;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_relive);
	}

	public override void Deserialize(ReadStream stream)
	{
		_result = stream.Read(_result);
	}

	/// <summary>
	/// Widens the stored byte to int for comparison with ResultSuccess.
	/// </summary>
	public virtual int GetRetCode()
	{
		return _result;
	}
}
