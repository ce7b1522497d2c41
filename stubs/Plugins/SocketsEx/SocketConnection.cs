// Stand-in for the socket library's connection: one open TCP link. Sends go out in the order
// given; BeginReceive starts reading and hands each chunk to the service as it comes.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace ZYZ.SystemEx.NetEx.SocketsEx
{
    public class SocketConnection
    {
        private static long _lastId;
        private readonly Socket _socket;
        private readonly object _sendLock = new object();
        private Task _sendChain = Task.CompletedTask;
        private int _receiving;
        private int _closed;
        private long _readBytes;
        private long _writeBytes;

        internal SocketConnection(SocketClient host, Socket socket)
        {
            Host = host;
            _socket = socket;
            ConnectionId = Interlocked.Increment(ref _lastId);
            RemoteEndPoint = (IPEndPoint)socket.RemoteEndPoint;
        }

        public SocketClient Host { get; private set; }

        public long ConnectionId { get; private set; }

        public IPEndPoint RemoteEndPoint { get; private set; }

        public bool Connected
        {
            get { return Volatile.Read(ref _closed) == 0; }
        }

        // Running totals of the bytes read and written on this connection.
        public long ReadBytes
        {
            get { return Interlocked.Read(ref _readBytes); }
        }

        public long WriteBytes
        {
            get { return Interlocked.Read(ref _writeBytes); }
        }

        public void BeginSend(byte[] buffer)
        {
            if (buffer == null)
                return;
            byte[] copy = (byte[])buffer.Clone();
            lock (_sendLock)
                _sendChain = _sendChain.ContinueWith(_ => SendAsync(copy)).Unwrap();
        }

        public void BeginReceive()
        {
            if (Interlocked.Exchange(ref _receiving, 1) == 0)
                Task.Run(ReceiveLoop);
        }

        public void BeginDisconnect()
        {
            if (Interlocked.Exchange(ref _closed, 1) != 0)
                return;
            try
            {
                _socket.Shutdown(SocketShutdown.Both);
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            _socket.Close();
            Host.Remove(this);
            Task.Run(() => Host.SocketService.OnDisconnected(new ConnectionEventArgs(this)));
        }

        private async Task SendAsync(byte[] buffer)
        {
            if (!Connected)
                return;
            try
            {
                int sent = 0;
                while (sent < buffer.Length)
                    sent += await _socket.SendAsync(new ArraySegment<byte>(buffer, sent, buffer.Length - sent), SocketFlags.None).ConfigureAwait(false);
                Interlocked.Add(ref _writeBytes, sent);
                Host.SocketService.OnSent(new MessageEventArgs(this, buffer));
            }
            catch (Exception ex)
            {
                Fault(ex);
            }
        }

        private async Task ReceiveLoop()
        {
            byte[] chunk = new byte[8192];
            try
            {
                while (Connected)
                {
                    int n = await _socket.ReceiveAsync(new ArraySegment<byte>(chunk), SocketFlags.None).ConfigureAwait(false);
                    if (n <= 0)
                    {
                        BeginDisconnect();
                        return;
                    }
                    Interlocked.Add(ref _readBytes, n);
                    byte[] data = new byte[n];
                    Buffer.BlockCopy(chunk, 0, data, 0, n);
                    Host.SocketService.OnReceived(new MessageEventArgs(this, data));
                }
            }
            catch (Exception ex)
            {
                Fault(ex);
            }
        }

        // A fault on a link already closed by this side is the close itself, not news.
        private void Fault(Exception ex)
        {
            if (Connected)
                Host.SocketService.OnException(new ExceptionEventArgs(this, ex));
        }
    }
}
