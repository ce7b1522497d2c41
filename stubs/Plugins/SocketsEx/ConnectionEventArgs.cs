// Stand-in for the socket library's ConnectionEventArgs: the connection that opened or closed.
using System;

namespace ZYZ.SystemEx.NetEx.SocketsEx
{
    public class ConnectionEventArgs : EventArgs
    {
        public ConnectionEventArgs(SocketConnection connection)
        {
            Connection = connection;
        }

        public SocketConnection Connection { get; private set; }
    }
}
