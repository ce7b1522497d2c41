// Stand-in for Unity's player: UnityEngine.Network, Unity's legacy networking. Never started
// here: not a client or a server; the NAT/proxy addresses are kept as set.
namespace UnityEngine
{
    public static class Network
    {
        public static bool isClient => false;
        public static string proxyIP { get; set; } = string.Empty;
        public static string natFacilitatorIP { get; set; } = string.Empty;
        public static int natFacilitatorPort { get; set; }
        public static string connectionTesterIP { get; set; } = string.Empty;
        public static int connectionTesterPort { get; set; }
    }
}
