// Stand-in for Unity's player: UnityEngine.Collider2D; its shape is a unit square at its
// object, scaled with it, in the x/y plane.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool OverlapPoint(Vector2 point)
        {
            Vector3 p = transform.position, s = transform.lossyScale;
            return System.Math.Abs(point.x - p.x) <= System.Math.Abs(s.x) * 0.5f && System.Math.Abs(point.y - p.y) <= System.Math.Abs(s.y) * 0.5f;
        }
    }
}
