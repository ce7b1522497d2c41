/*
 * Reads a server stop notice as two Unix timestamps, a start and an end. Each is formatted as
 * local-time text for display.
 */
using System;

[Serializable]
public class NotifyStopServerReadPacket : BaseNormalPacket
{
	private int _begin;

	private int _end;

	public NotifyStopServerReadPacket()
		: base(CommandType.CommandCode79)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_begin = stream.Read(_begin);
		_end = stream.Read(_end);
	}

	public virtual string begin_time()
	{
		// Converted to the device's time zone first. The "MM/dd HH:mm" format has no year.
		DateTime d = GlobalVars.FromUnixTimestamp(_begin).ToLocalTime();
		return d.ToString("MM/dd HH:mm");
	}

	public virtual string GetEndTimeText()
	{
		DateTime d = GlobalVars.FromUnixTimestamp(_end).ToLocalTime();
		return d.ToString("MM/dd HH:mm");
	}
}
