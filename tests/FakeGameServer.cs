using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// A game server for the tests, on loopback: it takes one client, cuts what arrives into messages
/// by the game's framing and sends the replies a test writes with the game's own WriteStream.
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
        public ReadStream Body() => GameFraming.Body(Bytes);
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
            byte[] msg;
            while ((msg = GameFraming.ReadMessage(_stream)) != null)
                _received.Add(new Message { Cmd = ProtocolHead.ReadCmd(msg), Bytes = msg });
        }
        catch (Exception) { }
    }

    /// <summary>
    /// Runs game frames until a message of that command arrives (others are skipped).
    /// </summary>
    public Message WaitFor(short cmd, int maxFrames = 300)
    {
        Message found = null;
        GameHarness.FramesUntil(() =>
        {
            // Each frame waits a little for it: on a loaded machine the sockets lag the frames.
            while (found == null && _received.TryTake(out Message m, 5))
                if (m.Cmd == cmd) found = m;
            return found != null;
        }, maxFrames);
        return found;
    }

    /// <summary>
    /// Sends one message of the command: the header (with the player id), then the body the action
    /// writes.
    /// </summary>
    public void Send(short cmd, Action<WriteStream> body, long playerId = 0)
    {
        // The game may see its connection before this side has taken it.
        _accepted.Wait(5000);
        byte[] msg = GameFraming.Frame(cmd, playerId, body);
        _stream.Write(msg, 0, msg.Length);
    }

    public void Dispose()
    {
        _client?.Close();
        _listener.Stop();
    }
}
