// Stand-in for Unity's player: UnityEngine.SkinnedMeshRenderer, a renderer with a mesh and bones.
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
        Mesh m_sharedMesh;
        // A blank prefab's skin holds a blank mesh of 64 quads, room for a character's UV slots.
        public Mesh sharedMesh { get => m_sharedMesh ?? (m_placeholder ? m_sharedMesh = new Mesh { vertices = new Vector3[256], uv = new Vector2[256] } : null); set => m_sharedMesh = value; }
        public Transform[] bones { get; set; } = new Transform[0];
    }
}
