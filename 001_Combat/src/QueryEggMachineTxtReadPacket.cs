using System;
using System.Collections.Generic;

/// <summary>
/// Inbound only, since Serialize throws. GetTextList returns the list itself, not a copy.
/// </summary>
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

	public virtual List<string> GetTextList()
	{
		return _textList;
	}
}
