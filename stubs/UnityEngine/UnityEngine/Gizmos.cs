// Stand-in for Unity's player: UnityEngine.Gizmos, editor scene-view drawing. The stand-in has
// no scene view: the colour is kept, shapes are not drawn.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}
