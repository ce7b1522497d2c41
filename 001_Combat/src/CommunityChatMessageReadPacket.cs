using System;

[Serializable]
public class CommunityChatMessageReadPacket : BaseNormalPacket
{
	private byte _chatType;

	private int _senderId;

	private VAR_DATA_STRING _content;

	public CommunityChatMessageReadPacket()
		: base(CommandType.CommandCode131)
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
