using System;

/// <summary>
/// A line said in the world room; it comes back to everyone in the room as ChatMessageReadPacket.
/// </summary>
[Serializable]
public class ChatMessageWritePacket : BaseNormalPacket
{
	private VAR_DATA_STRING _content;

	public ChatMessageWritePacket(string content)
		: base(CommandType.CommandCode83)
	{
		_content = ToVarData(content);
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_content);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
