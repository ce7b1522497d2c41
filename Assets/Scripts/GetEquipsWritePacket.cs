/*
 * Send-only request for command 148 whose body is one byte, _index, which the constructor sets to
 * 0xFF and Write emits.
 */
using System; 

 [Serializable] 
   public class GetEquipsWritePacket : BaseNormalPacket
   {  
   			
   	byte _index;
   		
	/// <summary>
	/// 00000001 _index  (8bits)
	/// </summary>
	
	 public GetEquipsWritePacket() : base(CommandType.CommandCode148)
	{
	 	_index = 0xFF;
	}
	
	
	public override void Write (WriteStream outStrm)
	{
		outStrm.Write(_index);
	}
		
	public override void Read (ReadStream inStrm)
	{	
		throw new Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
}
