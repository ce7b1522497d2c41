using System;

/// <summary>
/// Base of every packet. A packet carries its command code; the header goes out before the body
/// and is read back before it, and each packet class fills in only its body.
/// </summary>
[Serializable]
public class BaseNormalPacket
{
	public short m_uCmd;

	protected ProtocolHead _head;

	public BaseNormalPacket(short cmd)
	{
		m_uCmd = cmd;
		_head = new ProtocolHead();
		_head.m_uCmd = cmd;
	}

	/// <summary>
	/// The command code under its dispatch name; always the same value as m_uCmd.
	/// </summary>
	public virtual short ENU_PACKET_TYPE
	{
		get
		{
			return m_uCmd;
		}
	}

	/// <summary>
	/// Whole message: the header first, then the body. The length field is filled in afterwards by
	/// the caller, once the written size is known.
	/// </summary>
	public virtual void __n9652595f37edd08c51dfa265(WriteStream stream)
	{
		_head.m_uCmd = m_uCmd;
		_head.m_uId = ProtocolHead.Uin;
		_head.m_uSid = ProtocolHead.time;
		_head.Serialize(stream);
		Serialize(stream);
	}

	public virtual void __n9652595f37edd08c51dfa265(ReadStream stream)
	{
		_head.Deserialize(stream);
		Deserialize(stream);
	}

	/// <summary>
	/// Body only. Packets override either Serialize/Deserialize or Write/Read.
	/// </summary>
	public virtual void Serialize(WriteStream stream)
	{
		Write(stream);
	}

	public virtual void Deserialize(ReadStream stream)
	{
		Read(stream);
	}

	/// <summary>
	/// A packet that overrides none of these is a header-only message: its body is empty both ways.
	/// </summary>
	public virtual void Write(WriteStream outStrm)
	{
		return;
	}

	public virtual void Read(ReadStream inStrm)
	{
		return;
	}

	/// <summary>
	/// The id the received header carried.
	/// </summary>
	public virtual long GetRecvId()
	{
		return _head.m_uId;
	}

	/// <summary>
	/// The UTF-8 text of a received string field.
	/// </summary>
	protected static string ToText(DATA_STRING data)
	{
		return System.Text.Encoding.UTF8.GetString(data.GetData(), 0, data.GetLength());
	}

	protected static string ToText(VAR_DATA_STRING data)
	{
		return data.GetData() == null ? string.Empty : System.Text.Encoding.UTF8.GetString(data.GetData(), 0, data.GetLength());
	}

	/// <summary>
	/// A string field to send, its UTF-8 bytes cut to the field's size.
	/// </summary>
	protected static DATA_STRING ToData(string text, int size)
	{
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text == null ? string.Empty : text);
		DATA_STRING data = new DATA_STRING(size);
		data.SetData(bytes, (short)Math.Min(bytes.Length, size));
		return data;
	}

	protected static VAR_DATA_STRING ToVarData(string text)
	{
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text == null ? string.Empty : text);
		VAR_DATA_STRING data = new VAR_DATA_STRING();
		data.SetData(bytes, (short)bytes.Length);
		return data;
	}
}
