/*
 * Receive-only reply holding a result byte and then an int stamina value. Result codes 0 to 3 are
 * named by the constants below.
 */
using System;

[Serializable]
public class GetCommunityAwardReadPacket : BaseNormalPacket
{
	private byte _result;

	private int _stamina;

	public GetCommunityAwardReadPacket()
		: base(CommandType.CommandCode136)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_result = stream.Read(_result);
		_stamina = stream.Read(_stamina);
	}

	public virtual int GetResult()
	{
		return _result;
	}

	public virtual int GetStamina()
	{
		return _stamina;
	}

	[NonSerialized]
	public static int ResultSuccess = 0;

	[NonSerialized]
	public static int ResultNoPermission = 1;

	[NonSerialized]
	public static int ResultAlreadyGot = 2;

	[NonSerialized]
	public static int ResultUnknown = 3;
}
