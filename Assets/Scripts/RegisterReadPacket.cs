/*
 * Reads the result byte, a long player id, a uuid of at most 50 bytes and a token time stamp, in
 * that order. The uuid stays raw until GetUuid converts it, and Serialize throws.
 */
using System;

/// <summary>
/// Results 0 to 2 are failures, 3 a bound account and 4 a login to an account.
/// </summary>
[Serializable]
public class RegisterReadPacket : BaseNormalPacket
{
	private byte _result;

	private long _playerId;

	private DATA_STRING _uuid;

	private int _tokenTimeStamp;

	public RegisterReadPacket()
		: base(CommandType.CommandCode4)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_result = stream.Read(_result);
		_playerId = stream.Read(_playerId);
		// A uuid length above 50 throws before the time stamp is read.
		_uuid = stream.Read(new DATA_STRING(50));
		_tokenTimeStamp = stream.Read(_tokenTimeStamp);
	}

	public virtual int GetResult()
	{
		return _result;
	}

	public virtual long GetPlayerId()
	{
		return _playerId;
	}

	public virtual string GetUuid()
	{
		return ToText(_uuid);
	}

	public virtual int GetTokenTimeStamp()
	{
		return _tokenTimeStamp;
	}
}
