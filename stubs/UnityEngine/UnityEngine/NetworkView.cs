// Stand-in for Unity's player: UnityEngine.NetworkView (legacy networking; never connected here).
namespace UnityEngine
{
    public sealed class NetworkView : Behaviour
    {
    }
}
