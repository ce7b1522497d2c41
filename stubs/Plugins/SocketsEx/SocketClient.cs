// Stand-in for the socket library's SocketClient: a TCP client host. AddConnector names the
// endpoints, Start connects to each and reports to the service, Stop closes every connection.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace ZYZ.SystemEx.NetEx.SocketsEx
{
    public class SocketClient
    {
        private readonly Dictionary<string, IPEndPoint> _connectors = new Dictionary<string, IPEndPoint>();
        private readonly List<SocketConnection> _connections = new List<SocketConnection>();

        public SocketClient(BaseSocketService socketService)
        {
            SocketService = socketService;
        }

        public BaseSocketService SocketService { get; private set; }

        public HostType HostType
        {
            get { return HostType.htClient; }
        }

        public bool Active { get; private set; }

        public void AddConnector(string name, IPEndPoint remoteEndPoint)
        {
            _connectors[name] = remoteEndPoint;
        }

        public void Start()
        {
            Active = true;
            foreach (IPEndPoint endPoint in _connectors.Values)
            {
                IPEndPoint target = endPoint;
                Task.Run(() => ConnectAsync(target));
            }
        }

        public void Stop()
        {
            Active = false;
            foreach (SocketConnection connection in GetConnections())
                connection.BeginDisconnect();
        }

        public SocketConnection[] GetConnections()
        {
            lock (_connections)
                return _connections.ToArray();
        }

        private async Task ConnectAsync(IPEndPoint endPoint)
        {
            Socket socket = new Socket(endPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                await socket.ConnectAsync(endPoint).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                socket.Dispose();
                SocketService.OnException(new ExceptionEventArgs(null, ex));
                return;
            }
            // Stopped while the connect was under way: the link is not wanted any more.
            if (!Active)
            {
                socket.Dispose();
                return;
            }
            SocketConnection connection = new SocketConnection(this, socket);
            lock (_connections)
                _connections.Add(connection);
            SocketService.OnConnected(new ConnectionEventArgs(connection));
        }

        internal void Remove(SocketConnection connection)
        {
            lock (_connections)
                _connections.Remove(connection);
        }
    }
}
