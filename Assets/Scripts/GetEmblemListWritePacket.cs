/*
 * Request for command 204 with an empty body: Write emits nothing, and Read throws because it is
 * only sent.
 */
using System;

[Serializable]
public class GetEmblemListWritePacket : BaseNormalPacket
{   	
	/// <summary>
	/// 无数据包体
	/// </summary>
	public GetEmblemListWritePacket() : base(CommandType.CommandCode204)
	{
	}

	//write 
	public override void Write (WriteStream outStrm)
	{
		
	}

	//read 
	public override void Read (ReadStream inStrm)
	{
		throw new Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
}
