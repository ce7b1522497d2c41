using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// A game server for the tests, on loopback: it takes one client, cuts what arrives into messages
/// (ProtocolHead first, its length field giving the whole size) and sends the replies a test
/// writes with the game's own WriteStream.
/// </summary>
public sealed class FakeGameServer : IDisposable
{
    public sealed class Message
    {
        public short Cmd;
        public byte[] Bytes;

        /// <summary>
        /// A reader placed after the header, at the start of the body.
        /// </summary>
        public ReadStream Body()
        {
            ReadStream stream = new ReadStream(Bytes, (uint)Bytes.Length);
            new ProtocolHead().Deserialize(stream);
            return stream;
        }
    }

    readonly TcpListener _listener;
    readonly BlockingCollection<Message> _received = new BlockingCollection<Message>();
    readonly ManualResetEventSlim _accepted = new ManualResetEventSlim();
    TcpClient _client;
    NetworkStream _stream;

    public int Port { get; }

    public FakeGameServer()
    {
        _listener = new TcpListener(IPAddress.Loopback, 0);
        _listener.Start();
        Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
        new Thread(Accept) { IsBackground = true }.Start();
    }

    void Accept()
    {
        try
        {
            _client = _listener.AcceptTcpClient();
            _stream = _client.GetStream();
            _accepted.Set();
            byte[] head = new byte[4];
            while (ReadFull(head, 4))
            {
                int len = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(head, 0));
                byte[] msg = new byte[len];
                Array.Copy(head, msg, 4);
                if (!ReadFull(msg, len, 4)) break;
                _received.Add(new Message { Cmd = ProtocolHead.ReadCmd(msg), Bytes = msg });
            }
        }
        catch (Exception) { }
    }

    bool ReadFull(byte[] buffer, int count, int offset = 0)
    {
        while (offset < count)
        {
            int n = _stream.Read(buffer, offset, count - offset);
            if (n <= 0) return false;
            offset += n;
        }
        return true;
    }

    /// <summary>
    /// Runs game frames until a message of that command arrives (others are skipped).
    /// </summary>
    public Message WaitFor(short cmd, int maxFrames = 300)
    {
        Message found = null;
        GameHarness.FramesUntil(() =>
        {
            while (found == null && _received.TryTake(out Message m))
                if (m.Cmd == cmd) found = m;
            return found != null;
        }, maxFrames);
        return found;
    }

    /// <summary>
    /// Sends one message of the command: the header, then the body the action writes.
    /// </summary>
    public void Send(short cmd, Action<WriteStream> body)
    {
        // The game may see its connection before this side has taken it.
        _accepted.Wait(5000);
        byte[] buffer = new byte[NetworkConstants.PACKAGE_MAX_LENGTH];
        WriteStream stream = new WriteStream(buffer, (uint)buffer.Length);
        ProtocolHead head = new ProtocolHead();
        head.m_uCmd = cmd;
        head.Serialize(stream);
        body?.Invoke(stream);
        int len = (int)stream.GetPosition();
        byte[] lenBytes = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(len));
        Array.Copy(lenBytes, 0, buffer, 0, 4);
        _stream.Write(buffer, 0, len);
    }

    public void Dispose()
    {
        _client?.Close();
        _listener.Stop();
    }
}
