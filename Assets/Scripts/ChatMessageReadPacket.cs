using System;

/// <summary>
/// Chat type 0 is a player line, 1 an item link.
/// </summary>
[Serializable]
public class ChatMessageReadPacket : BaseNormalPacket
{
	private byte _chatType;

	private int _senderId;

	private VAR_DATA_STRING _content;

	public ChatMessageReadPacket()
		: this(CommandType.CommandCode84)
	{
	}

	/// <summary>
	/// A community room's line arrives in the same form under its own command.
	/// </summary>
	protected ChatMessageReadPacket(short cmd)
		: base(cmd)
	{
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	public override void Deserialize(ReadStream stream)
	{
		_chatType = stream.Read(_chatType);
		_senderId = stream.Read(_senderId);
		_content = stream.Read(new VAR_DATA_STRING());
	}

	public virtual byte GetChatType()
	{
		return _chatType;
	}

	public virtual int GetSenderId()
	{
		return _senderId;
	}

	public virtual string GetContent()
	{
		return ToText(_content);
	}
}
