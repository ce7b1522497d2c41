/*
 * Builds the client request for command 23. The constructor UTF-8 encodes the token into a 50-byte
 * field and a signature into a 32-byte field, and Write emits token then signature in that order.
 * Read throws because the packet is only sent.
 */
using System;
using System.Text;

[Serializable]
public class GetDataWritePacket : BaseNormalPacket
{  
	[NonSerialized]
	static int BUF_SIZE_1 = 50;
	[NonSerialized]
	static int BUF_SIZE_2 = 32;
    
	DATA_STRING _strToken; 
    DATA_STRING _strSign;
	
	/// <summary>
	/// 00000001 _strToken (DATA_STRING)
	/// 00000002 _strSign (DATA_STRING)
	/// </summary>
	public GetDataWritePacket(string strToken) : base(CommandType.CommandCode23)
	{
		UTF8Encoding encoding = new UTF8Encoding();
		byte[] tempData = encoding.GetBytes(strToken);
      
		_strToken = new DATA_STRING(GetDataWritePacket.BUF_SIZE_1);      
		_strToken.SetData(tempData, (short)tempData.Length);
		 
		// The signature text is the encrypted form of a query-style string made of the token and
		// the current user id.
		tempData = encoding.GetBytes( EncryptedPlayerPrefsV2.Encrypt("uuid=" + strToken + "&uid=" + PlayerGeneralLogicV2.GetUserId()) );
		_strSign = new DATA_STRING(GetDataWritePacket.BUF_SIZE_2);    
		_strSign.SetData(tempData, (short)tempData.Length);
	}

    //makes obj->array 
	public override void Write (WriteStream outStrm)
	{
        //写唯一标示
        outStrm.Write(this._strToken);
        //写验证签名
        outStrm.Write(this._strSign);
	}
		
	//makes array->obj 
	public override void Read (ReadStream inStrm)
	{	
		throw new Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
	}
}
