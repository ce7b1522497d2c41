// Stand-in for the socket library's MessageEventArgs: the bytes one send or one read carried.
using System;

namespace ZYZ.SystemEx.NetEx.SocketsEx
{
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(SocketConnection connection, byte[] buffer)
        {
            Connection = connection;
            Buffer = buffer;
        }

        public SocketConnection Connection { get; private set; }

        public byte[] Buffer { get; private set; }
    }
}
