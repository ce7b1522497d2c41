/*
 * Describes the fixed 38-byte header in front of each message and offers two ways to use it.
 * Serialize and Deserialize move all nine fields through a stream in declaration order. The static
 * Read and Write helpers pick out or patch one field directly in a raw byte buffer. Those helpers
 * treat buffer values as big-endian and convert with IPAddress network/host order. The static
 * offsets are sums of field sizes in that same order, so the field order, the offsets and
 * HeaderSize must change together.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;

[Serializable]
public class ProtocolHead
{
	public int m_uLen;

	public short m_uCmd;

	public short m_uVer;

	public long m_uId;

	public long m_uSid;

	public short m_uGwId;

	public short m_uNSId;

	public short m_uWorkType;

	public long m_uRef;

	/// <summary>
	/// Marker for "no id". The constructor and Uin both start with it.
	/// </summary>
	[NonSerialized]
	public static long InvalidUid = -1L;

	/// <summary>
	/// This player's id once logged in, sent in the id field of every header; -1 before.
	/// </summary>
	[NonSerialized]
	public static long Uin = InvalidUid;

	/// <summary>
	/// Session value of the header's session field, set with the user session.
	/// </summary>
	[NonSerialized]
	public static long time = 0L;

	/// <summary>
	/// The sum of the nine field sizes: 4+2+2+8+8+2+2+2+8 = 38, which is RefOffset 30 plus 8.
	/// </summary>
	[NonSerialized]
	public static int HeaderSize = 38;

	[NonSerialized]
	public static int LenOffset = 0;

	/// <summary>
	/// Each offset is the previous offset plus the previous field's size. This gives Len 0, Cmd 4,
	/// Ver 6, Id 8, Sid 16, GwId 24, NsId 26, WorkType 28 and Ref 30. Static initializers run in
	/// declaration order, so each offset must stay below the one it builds on.
	/// </summary>
	[NonSerialized]
	public static int CmdOffset = LenOffset + Marshal.SizeOf(typeof(int));

	[NonSerialized]
	public static int VerOffset = CmdOffset + Marshal.SizeOf(typeof(short));

	[NonSerialized]
	public static int IdOffset = VerOffset + Marshal.SizeOf(typeof(short));

	[NonSerialized]
	public static int SidOffset = IdOffset + Marshal.SizeOf(typeof(long));

	[NonSerialized]
	public static int GwIdOffset = SidOffset + Marshal.SizeOf(typeof(long));

	[NonSerialized]
	public static int NsIdOffset = GwIdOffset + Marshal.SizeOf(typeof(short));

	[NonSerialized]
	public static int WorkTypeOffset = NsIdOffset + Marshal.SizeOf(typeof(short));

	[NonSerialized]
	public static int RefOffset = WorkTypeOffset + Marshal.SizeOf(typeof(short));

	/// <summary>
	/// The version comes from GlobalVars and the id starts at -1. All other fields start at zero.
	/// </summary>
	public ProtocolHead()
	{
		m_uLen = 0;
		m_uCmd = 0;
		m_uVer = GlobalVars.GetVersionCode();
		m_uId = InvalidUid;
		m_uSid = 0L;
		m_uGwId = 0;
		m_uNSId = 0;
		m_uWorkType = 0;
		m_uRef = 0L;
	}

	public static short ReadCmd(byte[] buff)
	{
		// Reads 2 bytes at offset 4 and swaps from network to host order. For example, bytes 00 2A
		// give 42.
		short beStdCmd2 = (short)BitConverter.ToUInt16(buff, CmdOffset);
		return IPAddress.NetworkToHostOrder(beStdCmd2);
	}

	public static int ReadLength(byte[] buff)
	{
		int beStdLen = (int)BitConverter.ToUInt32(buff, LenOffset);
		return IPAddress.NetworkToHostOrder(beStdLen);
	}

	public static short ReadVersion(byte[] buff)
	{
		short beStdLen = (short)BitConverter.ToUInt32(buff, VerOffset);
		return IPAddress.NetworkToHostOrder(beStdLen);
	}

	/// <summary>
	/// Reads the 8-byte id at offset 8. PlayerLoginPacket.GetRecvId uses it on the stored reply
	/// buffer.
	/// </summary>
	public static long ReadId(byte[] buff)
	{
		long beStdLen = (long)BitConverter.ToUInt64(buff, IdOffset);
		return IPAddress.NetworkToHostOrder(beStdLen);
	}

	public static long ReadSid(byte[] buff)
	{
		long beStdLen = (long)BitConverter.ToUInt64(buff, SidOffset);
		return IPAddress.NetworkToHostOrder(beStdLen);
	}

	public static short ReadGwId(byte[] buff)
	{
		short beStdLen = (short)BitConverter.ToUInt16(buff, GwIdOffset);
		return IPAddress.NetworkToHostOrder(beStdLen);
	}

	public static short ReadNsId(byte[] buff)
	{
		short beStdLen = (short)BitConverter.ToUInt16(buff, NsIdOffset);
		return IPAddress.NetworkToHostOrder(beStdLen);
	}

	public static short ReadWorkType(byte[] buff)
	{
		short beStdLen = (short)BitConverter.ToUInt16(buff, WorkTypeOffset);
		return IPAddress.NetworkToHostOrder(beStdLen);
	}

	public static void WriteLength(byte[] buff, int reserved, int len)
	{
		// Overwrites the first 4 bytes with len in big-endian. For example, len 300 becomes 00 00
		// 01 2C.
		int beStdLen = len;
		beStdLen = IPAddress.HostToNetworkOrder(beStdLen);
		BitConverter.GetBytes(beStdLen).CopyTo(buff, LenOffset);
	}

	public static void WriteCmd(byte[] buff, short cmd)
	{
		short beStdLen = cmd;
		beStdLen = IPAddress.HostToNetworkOrder(beStdLen);
		BitConverter.GetBytes(beStdLen).CopyTo(buff, CmdOffset);
	}

	public static void WriteWorkType(byte[] buff, short cmd)
	{
		short beStdLen = cmd;
		beStdLen = IPAddress.HostToNetworkOrder(beStdLen);
		BitConverter.GetBytes(beStdLen).CopyTo(buff, WorkTypeOffset);
	}

	public static void WriteRef(byte[] buff, long cmd)
	{
		long beStdLen = cmd;
		// Writes the last header field, 8 bytes at offset 30, ending at byte 38.
		beStdLen = IPAddress.HostToNetworkOrder(cmd);
		BitConverter.GetBytes(beStdLen).CopyTo(buff, RefOffset);
	}

	public static void WriteGwId(byte[] buff, short cmd)
	{
		short beStdLen = cmd;
		beStdLen = IPAddress.HostToNetworkOrder(beStdLen);
		BitConverter.GetBytes(beStdLen).CopyTo(buff, GwIdOffset);
	}

	public static void WriteNsId(byte[] buff, short cmd)
	{
		short beStdLen = cmd;
		beStdLen = IPAddress.HostToNetworkOrder(beStdLen);
		BitConverter.GetBytes(beStdLen).CopyTo(buff, NsIdOffset);
	}

	/// <summary>
	/// Writes the nine fields in the order the static offsets assume.
	/// </summary>
	public virtual void Serialize(WriteStream stream)
	{
		stream.Write(m_uLen);
		stream.Write(m_uCmd);
		stream.Write(m_uVer);
		stream.Write(m_uId);
		stream.Write(m_uSid);
		stream.Write(m_uGwId);
		stream.Write(m_uNSId);
		stream.Write(m_uWorkType);
		stream.Write(m_uRef);
	}

	public virtual void Deserialize(ReadStream stream)
	{
		// Reads the fields back in exactly the order Serialize writes them.
		m_uLen = stream.Read(m_uLen);
		m_uCmd = stream.Read(m_uCmd);
		m_uVer = stream.Read(m_uVer);
		m_uId = stream.Read(m_uId);
		m_uSid = stream.Read(m_uSid);
		m_uGwId = stream.Read(m_uGwId);
		m_uNSId = stream.Read(m_uNSId);
		m_uWorkType = stream.Read(m_uWorkType);
		m_uRef = stream.Read(m_uRef);
	}
}
