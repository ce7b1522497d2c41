/*
 * Send-only request that claims an achievement's award by writing its id as a short. Reading it
 * back throws.
 */
using System;

[Serializable]
public class GetAchievementAwardPacket : BaseNormalPacket
{
	private short _achievementId;

	public GetAchievementAwardPacket(short achievementId)
		: base(CommandType.CommandCode92)
	{
		_achievementId = achievementId;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_achievementId);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
