// Stand-in for Unity's player: UnityEngine.MasterServer address (legacy networking; kept as set).
namespace UnityEngine
{
    public static class MasterServer
    {
        public static string ipAddress { get; set; } = string.Empty;
        public static int port { get; set; }
    }
}
