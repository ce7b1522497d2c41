// Stand-in for the socket library's BaseSocketService: the events of a socket host, which a
// service overrides. They arrive on worker threads, as with the library's worker-thread callbacks.
namespace ZYZ.SystemEx.NetEx.SocketsEx
{
    public class BaseSocketService
    {
        public virtual void OnConnected(ConnectionEventArgs e)
        {
        }

        public virtual void OnSent(MessageEventArgs e)
        {
        }

        public virtual void OnReceived(MessageEventArgs e)
        {
        }

        public virtual void OnDisconnected(ConnectionEventArgs e)
        {
        }

        public virtual void OnException(ExceptionEventArgs e)
        {
        }
    }
}
