/*
 * Forwards the socket library's connection events to delegate fields that callers assign. Each
 * override logs the event, does any socket housekeeping, then invokes its matching delegate if one
 * is set. Client-side connections begin receiving as soon as they connect. An exception first
 * starts a disconnect on its connection, then reports the exception's type name.
 */
using ZYZ.SystemEx.NetEx.SocketsEx;

public class NetworkCallbackService : BaseSocketService
{
    public delegate void OnRecvDelegate(byte[] data);
    public delegate void OnConnectedDelegate();
    public delegate void OnSendDelegate();
    public delegate void OnDisconnectDelegate();
    public delegate void OnExceptionDelegate(string type);

    /// <summary>
    /// Callers assign these; each is null-checked before it is invoked, so any of them may be left
    /// unset.
    /// </summary>
    public OnRecvDelegate FOnRecvDelegate;
    public OnConnectedDelegate FOnConnectedDelegate;
    public OnSendDelegate FOnSendDelegate;
    public OnDisconnectDelegate FOnDisconnectDelegate;
    public OnExceptionDelegate FOnExceptionDelegate;

    public NetworkCallbackService()
        : base()
    {
    }
    public override void OnConnected(ConnectionEventArgs e)
    {
        SuperDebug.Log(1, "Connected Done!!!");
        // Receiving is started only for client-host connections; others are left as they are.
        if (e.Connection.Host.HostType == HostType.htClient)
        {
            e.Connection.BeginReceive();
        }
        
        if (FOnConnectedDelegate != null)
        {
            FOnConnectedDelegate();
        }


    }
    public override void OnSent(MessageEventArgs e)
    {
        SuperDebug.Log(1, "Send Success!!!");
        if (FOnSendDelegate != null)
        {
            FOnSendDelegate();
        }

    }

    public override void OnReceived(MessageEventArgs e)
    {
        SuperDebug.Log(1, "OnReceived total recv length:" + e.Connection.ReadBytes.ToString());

        if (FOnRecvDelegate != null)
        {
            // The event buffer is handed over as is; this method neither copies nor trims it.
            FOnRecvDelegate(e.Buffer);
        }
    }

    public override void OnDisconnected(ConnectionEventArgs e)
    {
        SuperDebug.Log(1, "DisConnected!!");

        if (FOnDisconnectDelegate != null)
        {
            FOnDisconnectDelegate();
        }
    }

    public override void OnException(ExceptionEventArgs e)
    {
        SuperDebug.Log(1, "exception: type=" + e.Exception.GetType().ToString() + ";msg=" + e.Exception.Message);
        // Connection is null-checked because an exception may arrive without one; the disconnect
        // is begun before any listener is told.
        if (e.Connection != null)
        {
            e.Connection.BeginDisconnect();
        }

        if (FOnExceptionDelegate != null)
        {
            // Listeners get only the exception's full type name, not its message.
            FOnExceptionDelegate(e.Exception.GetType().ToString());
        }
    }

}
