// Stand-in for Unity's player: UnityEngine.AssetBundle. Unity's bundle format is not read: a
// bundle keeps its bytes, its main asset is those bytes as a text asset (the game's version
// bundle holds its list of bundles so), and loading an asset from it looks the path up as
// Resources.Load does.
namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        internal readonly byte[] m_bytes;
        TextAsset m_mainAsset;

        internal AssetBundle(string name, byte[] bytes)
        {
            this.name = name ?? string.Empty;
            m_bytes = bytes ?? new byte[0];
        }

        public Object mainAsset => m_destroyed ? null : m_mainAsset ?? (m_mainAsset = new TextAsset(name, m_bytes));

        public Object Load(string name) => m_destroyed ? null : Resources.Load(name);
        public Object Load(string name, System.Type type) => m_destroyed ? null : Resources.Load(name, type);
        public bool Contains(string name) => !m_destroyed;

        public void Unload(bool unloadAllLoadedObjects) => m_destroyed = true;

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) => new AssetBundleCreateRequest(new AssetBundle("memory", binary));
        public static AssetBundle CreateFromFile(string path) =>
            System.IO.File.Exists(path) ? new AssetBundle(path, System.IO.File.ReadAllBytes(path)) : null;
    }
}
