using System;

/// <summary>
/// Sent now and then to keep the link open; both ways it carries a Unix time.
/// </summary>
[Serializable]
public class KeepLivePacket : BaseNormalPacket
{
	private int _time;

	public KeepLivePacket()
		: base(CommandType.CommandCode5)
	{
		_time = GlobalVars.GetUnixTimeNow();
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_time);
	}

	public override void Deserialize(ReadStream stream)
	{
		_time = stream.Read(_time);
	}

	public virtual int GetKeepLiveTime()
	{
		return _time;
	}
}
