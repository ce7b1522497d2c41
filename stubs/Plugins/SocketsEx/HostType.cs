// Stand-in for the socket library's HostType: which side of the link a connection host is.
namespace ZYZ.SystemEx.NetEx.SocketsEx
{
    public enum HostType
    {
        htServer,
        htClient
    }
}
