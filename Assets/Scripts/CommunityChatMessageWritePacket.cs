/*
 * Sends a line under command 130, as ChatMessageWritePacket does under 83 for the world room.
 */
using System;

/// <summary>
/// A line said in the community room.
/// </summary>
[Serializable]
public class CommunityChatMessageWritePacket : BaseNormalPacket
{
	private VAR_DATA_STRING _content;

	public CommunityChatMessageWritePacket(string content)
		: base(CommandType.CommandCode130)
	{
		_content = ToVarData(content);
	}

	public override void Serialize(WriteStream stream)
	{
		// The body is only the text as a VAR_DATA_STRING, and reading this packet throws.
		stream.Write(_content);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
