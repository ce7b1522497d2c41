// Stand-in for Unity's player: UnityEngine.GUILayout (nothing is drawn).
namespace UnityEngine
{
    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { }
    }
}
