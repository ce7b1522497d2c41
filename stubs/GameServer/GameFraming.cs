// Stand-in for the game server's side of the wire (part of stubs/GameServer): the game's framing,
// used by the server stand-in and by the tests' scripted server. A message is the game's
// ProtocolHead (its first 4 bytes, big-endian, give the whole size) followed by its body.
using System;
using System.IO;
using System.Net;

public static class GameFraming
{
    /// <summary>
    /// The next whole message from the stream, or null when the stream ends.
    /// </summary>
    public static byte[] ReadMessage(Stream stream)
    {
        byte[] head = new byte[4];
        if (!ReadFull(stream, head, 0, 4)) return null;
        int len = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(head, 0));
        if (len < ProtocolHead.HeaderSize || len > NetworkConstants.PACKAGE_MAX_LENGTH) return null;
        byte[] msg = new byte[len];
        Array.Copy(head, msg, 4);
        return ReadFull(stream, msg, 4, len) ? msg : null;
    }

    static bool ReadFull(Stream stream, byte[] buffer, int offset, int count)
    {
        while (offset < count)
        {
            int n = stream.Read(buffer, offset, count - offset);
            if (n <= 0) return false;
            offset += n;
        }
        return true;
    }

    /// <summary>
    /// A reader placed after the header, at the start of the message's body.
    /// </summary>
    public static ReadStream Body(byte[] msg)
    {
        ReadStream stream = new ReadStream(msg, (uint)msg.Length);
        new ProtocolHead().Deserialize(stream);
        return stream;
    }

    /// <summary>
    /// One message of the command for the player id: the header, then the body the action writes.
    /// </summary>
    public static byte[] Frame(short cmd, long playerId, Action<WriteStream> body)
    {
        byte[] buffer = new byte[NetworkConstants.PACKAGE_MAX_LENGTH];
        WriteStream stream = new WriteStream(buffer, (uint)buffer.Length);
        ProtocolHead head = new ProtocolHead();
        head.m_uCmd = cmd;
        head.m_uId = playerId;
        head.Serialize(stream);
        body?.Invoke(stream);
        int len = (int)stream.GetPosition();
        BitConverter.GetBytes(IPAddress.HostToNetworkOrder(len)).CopyTo(buffer, 0);
        byte[] msg = new byte[len];
        Array.Copy(buffer, msg, len);
        return msg;
    }

    public static DATA_STRING Text(string text, int max)
    {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text);
        DATA_STRING data = new DATA_STRING(max);
        data.SetData(bytes, (short)bytes.Length);
        return data;
    }

    public static string ReadText(ReadStream stream, int max)
    {
        DATA_STRING data = stream.Read(new DATA_STRING(max));
        return System.Text.Encoding.UTF8.GetString(data.m_pData, 0, data.m_uLen);
    }
}
