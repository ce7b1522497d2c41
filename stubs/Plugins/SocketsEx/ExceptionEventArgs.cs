// Stand-in for the socket library's ExceptionEventArgs: a fault, with its connection if one was open.
using System;

namespace ZYZ.SystemEx.NetEx.SocketsEx
{
    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(SocketConnection connection, Exception exception)
        {
            Connection = connection;
            Exception = exception;
        }

        public SocketConnection Connection { get; private set; }

        public Exception Exception { get; private set; }
    }
}
