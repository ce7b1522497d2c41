/*
 * Receive-only packet for command 28: Serialize throws, and Deserialize reads the ban flag, ban
 * id, reason and end time in that order.
 */
using System;

/// <summary>
/// Ban flag 1 means this account is banned until the end time.
/// </summary>
[Serializable]
public class BlackListReadPacket : BaseNormalPacket
{
	private byte _banFlag;

	private int _banId;

	private DATA_STRING _reason;

	private int _endTime;

	public BlackListReadPacket()
		: base(CommandType.CommandCode28)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_banFlag = stream.Read(_banFlag);
		_banId = stream.Read(_banId);
		// The reason is read with a string size of 100.
		_reason = stream.Read(new DATA_STRING(100));
		_endTime = stream.Read(_endTime);
	}

	public virtual int GetBanFlag()
	{
		return _banFlag;
	}

	public virtual int GetBanId()
	{
		return _banId;
	}

	public virtual string GetReason()
	{
		return ToText(_reason);
	}

	public virtual string GetEndTime()
	{
		// The end time is in Unix seconds and is shown in local time as year-month-day
		// hours:minutes.
		return GlobalVars.FromUnixTimestamp(_endTime).ToLocalTime().ToString("yyyy-MM-dd HH:mm");
	}
}
