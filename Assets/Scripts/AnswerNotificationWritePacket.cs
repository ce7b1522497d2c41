/*
 * Answers one notification. Serialize writes the long id first and the action byte second;
 * Deserialize throws, so the packet is only written.
 */
using System;

[Serializable]
public class AnswerNotificationWritePacket : BaseNormalPacket
{
	private long _notificationId;

	private byte _action;

	public AnswerNotificationWritePacket(long notificationId, byte action)
		: base(CommandType.CommandCode37)
	{
		_notificationId = notificationId;
		_action = action;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_notificationId);
		stream.Write(_action);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	[NonSerialized]
	public static byte ACCEPT = 1;

	[NonSerialized]
	public static byte REFUSE = 2;

	[NonSerialized]
	public static byte MARKCHECKED = 3;

	/// <summary>
	/// These repeat ACCEPT, REFUSE and MARKCHECKED as 1, 2 and 3, so either set of names writes the
	/// same byte.
	/// </summary>
	[NonSerialized]
	public static byte PLAYER_ACCEPT = 1;

	[NonSerialized]
	public static byte PLAYER_DECLINE = 2;

	[NonSerialized]
	public static byte PLAYER_READ_NOTI = 3;
}
