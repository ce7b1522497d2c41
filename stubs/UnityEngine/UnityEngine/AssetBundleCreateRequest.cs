// Stand-in for Unity's player: UnityEngine.AssetBundleCreateRequest (done at once).
namespace UnityEngine
{
    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest(AssetBundle bundle) : base(true) { assetBundle = bundle; }

        public AssetBundle assetBundle { get; }
    }
}
