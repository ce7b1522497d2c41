// Stand-in for Unity's player: UnityEngine.GUILayoutOption.
namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }
}
