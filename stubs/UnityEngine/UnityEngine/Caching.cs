// Stand-in for Unity's player: UnityEngine.Caching, the asset-bundle cache. WWW keeps no cache
// here, so nothing is cached and the cache is always ready.
namespace UnityEngine
{
    public static class Caching
    {
        public static bool ready => true;
        public static bool enabled { get; set; } = true;
        public static bool IsVersionCached(string url, int version) => false;
    }
}
