// Stand-in for Unity's player: UnityEngine.SkinnedMeshRenderer, a renderer with a mesh and bones.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
    }
}
