/*
 * Decodes the server reply for command 24. Read pulls a variable-length binary field and a 32-byte
 * signature field, then splits the binary field into an 8-byte save time in seconds since 1970 and
 * the UTF-8 text that follows it. The getters give a yyyy-MM-dd date, the text and the signature,
 * and are meaningful only after Read. Write throws because the packet is only received.
 */
using System;
using System.Text;

[Serializable]
public class GetDataReadPacket : BaseNormalPacket
{  
	[NonSerialized]
	static int BUF_SIZE = 32;
    VAR_DATA_STRING  _userBin;   
	DATA_STRING      _strSign;   
	
	int 	_dataSaveTime		= 0;
	string _savedData = null;
	
	
	[NonSerialized]
	public static string SpareStringA;
	
	[NonSerialized]
	public static string SpareStringB;
	
	/// <summary>
	/// 00000001 _userBin (VAR_DATA_STRING)
	/// 00000002 _strSign (DATA_STRING)
	/// </summary>
	public GetDataReadPacket() : base(CommandType.CommandCode24)
	{
		_userBin = new VAR_DATA_STRING();
        _strSign = new DATA_STRING(GetDataReadPacket.BUF_SIZE);
		_savedData = null;
		_dataSaveTime = 0;
	}
	
	//write 
	public override void Write (WriteStream outStrm)
	{	
		throw new Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
	}
	
	//read 
	public override void Read (ReadStream inStrm)
	{	
		_userBin = inStrm.Read (_userBin);
		_strSign = inStrm.Read (_strSign);
		
		// An empty binary field leaves the save time at 0 and the saved data null, so the getters
		// return 1970-01-01 and an empty string.
		if (_userBin.GetData().Length > 0)
		{
			_dataSaveTime = (int)System.BitConverter.ToUInt64(_userBin.GetData(), 0);
			UTF8Encoding encoding = new UTF8Encoding();
			_savedData = encoding.GetString(_userBin.GetData(), 8, _userBin.GetData().Length - 8);
		}
	}
	
    /// <summary>
    /// GetSaveDate
    /// </summary>
    public virtual string GetSaveDate()
    {
        return new System.DateTime(1970,1,1,0,0,0).AddSeconds(_dataSaveTime).ToString("yyyy-MM-dd");
    }

    /// <summary>
    /// GetDataSavedData
    /// </summary>
    public virtual string GetDataSavedData()
	{
		return _savedData != null ? _savedData : string.Empty;
	}
	
	/// <summary>
	/// GetSignature
	/// </summary>
	public virtual string GetSignature()
    {
        return _strSign == null ? "" : new UTF8Encoding().GetString(_strSign.GetData());
    }
}
