/*
 * Incoming reply made of a result byte followed by a long phone number. Serialize throws, so this
 * packet is only read.
 */
using System;

/// <summary>
/// Result 1 means the number was bound.
/// </summary>
[Serializable]
public class SyncPhoneNumReadPacket : BaseNormalPacket
{
	private byte _result;

	private long _phoneNum;

	public SyncPhoneNumReadPacket()
		: base(CommandType.CommandCode105)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_result = stream.Read(_result);
		_phoneNum = stream.Read(_phoneNum);
	}

	public virtual int GetResult()
	{
		return _result;
	}

	/// <summary>
	/// Returns the number as read, whatever the result byte says.
	/// </summary>
	public virtual long GetPhoneNum()
	{
		return _phoneNum;
	}
}
