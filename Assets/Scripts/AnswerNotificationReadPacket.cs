using System;

/// <summary>
/// Any result other than the three below means the answer went through; the notification id
/// then names the answered notification.
/// </summary>
[Serializable]
public class AnswerNotificationReadPacket : BaseNormalPacket
{
	private byte _result;

	private long _notificationId;

	public AnswerNotificationReadPacket()
		: base(CommandType.CommandCode38)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_result = stream.Read(_result);
		_notificationId = stream.Read(_notificationId);
	}

	public virtual int GetResult()
	{
		return _result;
	}

	public virtual long GetNotificationId()
	{
		return _notificationId;
	}

	[NonSerialized]
	public static int ResultFailed = 0;

	[NonSerialized]
	public static int ResultSucceeded = 1;

	[NonSerialized]
	public static int ResultListFull = 2;
}
