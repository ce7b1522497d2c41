/*
 * Decodes the reply for command 205. Read takes a one-byte count, passing MAX_EMBLEM_NUM along
 * with it, then reads that many short emblem IDs. GetEmblemItems wraps each ID in an EmblemItem,
 * keeping wire order.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class GetEmblemListReadPacket : BaseNormalPacket
{
    [NonSerialized]
    static short MAX_EMBLEM_NUM = 255;
    
	byte _emblem_num;           //徽章总数
	short[] _emblem_list;       //徽章对应ID

	/// <summary>
	/// 00000001 _emblem_num
	/// 00000002 _emblem_list (_emblem_num)
    /// </summary>
    public GetEmblemListReadPacket() : base(CommandType.CommandCode205)
	{
		_emblem_num = 0;        
	}

	//write 
	public override void Write (WriteStream outStrm)
	{	
		throw new Exception (MoleExceptions.INVALID_STATE_EXCEPTION);
	}

	//read 
	public override void Read (ReadStream inStrm)
	{		
		_emblem_num = inStrm.Read( _emblem_num, MAX_EMBLEM_NUM );
        // The array is sized by the count just read, so a count of 0 gives an empty list.
        _emblem_list = new short[_emblem_num];        
        for (int i = 0; i < _emblem_num; i++)
		{
			_emblem_list[i] = inStrm.Read(_emblem_list[i]);
		}
	}


    /// <summary>
    /// 将读取的数组转化为徽章对象集合
    /// </summary>
    public virtual List<EmblemItem> GetEmblemItems()
    {
        // Call this only after Read, because the ID array is allocated there.
        List<EmblemItem> emblem_list = new List<EmblemItem>();

        for (int i = 0; i < _emblem_list.Length; i++)
        {
            emblem_list.Add(new EmblemItem(_emblem_list[i]));            
        }

        return emblem_list;
    }
}
