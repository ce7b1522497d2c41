// Stand-in for Unity's player: UnityEngine.Collider. No physics runs; a collider's bounds
// are a unit box at its object, scaled with it.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public virtual Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }
}
