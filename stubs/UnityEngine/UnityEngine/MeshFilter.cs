// Stand-in for Unity's player: UnityEngine.MeshFilter. Reading `mesh` gives the filter its own copy.
namespace UnityEngine
{
    public sealed class MeshFilter : Component
    {
        Mesh m_mesh;
        [System.NonSerialized] bool m_ownsMesh;

        public Mesh sharedMesh
        {
            get => m_mesh;
            set { m_mesh = value; m_ownsMesh = false; }
        }

        public Mesh mesh
        {
            get
            {
                if (!m_ownsMesh)
                {
                    m_mesh = m_mesh != null ? (Mesh)m_mesh.CloneAsset() : new Mesh();
                    m_ownsMesh = true;
                }
                return m_mesh;
            }
            set { m_mesh = value; m_ownsMesh = true; }
        }
    }
}
