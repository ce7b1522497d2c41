/*
 * Reads a bounded list of texts from the server, decoding each into a string as it is read. The
 * list is rebuilt on every Deserialize, and GetTextList returns null until the first one.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class QueryEggMachineTxtReadPacket : BaseNormalPacket
{
	private byte _count;

	private List<string> _textList;

	[NonSerialized]
	private static byte EGG_MACHINE_TEXT_LIST_MAX_LEN = 10;

	[NonSerialized]
	private static short EGG_MACHINE_TEXT_MAX_LEN = 150;

	public QueryEggMachineTxtReadPacket()
		: base(CommandType.CommandCode90)
	{
		_count = 0;
	}

	public override void Serialize(WriteStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	/// <summary>
	/// A count of at most 10, then that many texts.
	/// </summary>
	public override void Deserialize(ReadStream stream)
	{
		_count = stream.Read(_count, EGG_MACHINE_TEXT_LIST_MAX_LEN);
		_textList = new List<string>();
		for (int i = 0; i < _count; i++)
		{
			// Each text is read into a fresh fixed-size field bounded at 150 and decoded at once,
			// so no raw field is kept.
			_textList.Add(ToText(stream.Read(new DATA_STRING(EGG_MACHINE_TEXT_MAX_LEN))));
		}
	}

	public virtual List<string> GetTextList()
	{
		return _textList;
	}
}
