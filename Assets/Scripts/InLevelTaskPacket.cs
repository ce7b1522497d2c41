using System;

/// <summary>
/// The task progress made in the level, as id and value pairs.
/// </summary>
[Serializable]
public class InLevelTaskPacket : InLevelAchievementPacket
{
	public InLevelTaskPacket(short[] ids, int[] values)
		: base(CommandType.CommandCode152, ids, values)
	{
	}
}
