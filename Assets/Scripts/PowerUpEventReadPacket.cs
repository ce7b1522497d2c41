/*
 * Reads a power-up event as a short type, a short parameter and an int end timestamp. The getters
 * widen the shorts to int. Serialize throws, so the packet is only received.
 */
using System;

[Serializable]
public class PowerUpEventReadPacket : BaseNormalPacket
{
	[NonSerialized]
	public static int ReservedValue;

	private short _eventType;

	private short _eventParam;

	private int _eventEndTimeStamp;

	[NonSerialized]
	public static int DefaultEventType = 1;

	public PowerUpEventReadPacket()
		: base(CommandType.map)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_eventType = stream.Read(_eventType);
		_eventParam = stream.Read(_eventParam);
		_eventEndTimeStamp = stream.Read(_eventEndTimeStamp);
	}

	public virtual int GetEventType()
	{
		return _eventType;
	}

	public virtual int GetEventParam()
	{
		return _eventParam;
	}

	public virtual int GetEventEndTimeStamp()
	{
		return _eventEndTimeStamp;
	}
}
