using System;

/// <summary>
/// Stage 0 asks for every stage; another id, offset by StageIdOffset, claims the bonus of that stage.
/// </summary>
[Serializable]
public class SyncStageBonusWritePacket : BaseNormalPacket
{
	private int _stageId;

	public SyncStageBonusWritePacket()
		: base(CommandType.CommandCode99)
	{
	}

	public SyncStageBonusWritePacket(int stageId)
		: base(CommandType.CommandCode99)
	{
		_stageId = stageId;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_stageId);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	[NonSerialized]
	public static int StageIdOffset = 10000;

	[NonSerialized]
	public static int SOMETHING = 10000;
}
