/*
 * Send-only request that claims a task's award by writing its id as a short. Reading it back
 * throws.
 */
using System;

[Serializable]
public class GetTaskAwardPacket : BaseNormalPacket
{
	private short _taskId;

	public GetTaskAwardPacket(short taskId)
		: base(CommandType.CommandCode153)
	{
		_taskId = taskId;
	}

	public override void Serialize(WriteStream stream)
	{
		stream.Write(_taskId);
	}

	public override void Deserialize(ReadStream stream)
	{
		throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
