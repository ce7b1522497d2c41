/*
 * Builds an outgoing CommandCode151 packet holding a list of short task ids, written as a short
 * count followed by that many ids; deserializing it throws.
 */
using System;

[Serializable]
public class AcceptTaskPacket : BaseNormalPacket
{
	private short _count;
	private short[] _task_id;
	
	public AcceptTaskPacket():base(CommandType.CommandCode151)
	{
		_count = 0;
		_task_id = new short[maxTaskNum];
	}
	
	[NonSerialized]
	private static byte maxTaskNum = 200;

    public override void Serialize(WriteStream ws)
    {
        ws.Write(_count);
        for (int i = 0; i < _count; i++)
            ws.Write(_task_id[i]);
    }

    public override void Deserialize(ReadStream rs)
    {
        throw new Exception(MoleExceptions.INVALID_STATE_EXCEPTION);
    }

    public virtual void AddTaskId(short taskId)
	{
        // Ids past the 200-slot array are dropped silently, so the count never exceeds 200.
        if (_count >= maxTaskNum)
        {
            return;
        }
            
        _task_id[_count++] = taskId;
	}
}
