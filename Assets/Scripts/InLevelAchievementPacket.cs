using System;

/// <summary>
/// The achievement progress made in the level, as id and value pairs.
/// </summary>
[Serializable]
public class InLevelAchievementPacket : BaseNormalPacket
{
	private byte _count;

	private short[] _ids;

	private int[] _values;

	public InLevelAchievementPacket(short[] ids, int[] values)
		: this(CommandType.CommandCode93, ids, values)
	{
	}

	/// <summary>
	/// The in-level task progress goes out in the same form under its own command.
	/// </summary>
	protected InLevelAchievementPacket(short cmd, short[] ids, int[] values)
		: base(cmd)
	{
		_count = (byte)ids.Length;
		_ids = ids;
		_values = values;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_count);
		for (int i = 0; i < _count; i++)
		{
			stream.Write(_ids[i]);
		}
		for (int i = 0; i < _count; i++)
		{
			stream.Write(_values[i]);
		}
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
