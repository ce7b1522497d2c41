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
                    // A placeholder prefab's filter holds a unit quad, as the game's sprite meshes are;
                    // its right edge comes again as vertices 4 to 7, where the game's stretched bars
                    // (EquipmentTitle) keep the side they move.
                    if (m_placeholder && m_mesh.uv.Length == 0)
                    {
                        m_mesh.vertices = new Vector3[] { new Vector3(-0.5f, -0.5f, 0f), new Vector3(0.5f, 0.5f, 0f), new Vector3(0.5f, -0.5f, 0f), new Vector3(-0.5f, 0.5f, 0f),
                            new Vector3(0.5f, -0.5f, 0f), new Vector3(0.5f, 0.5f, 0f), new Vector3(0.5f, -0.5f, 0f), new Vector3(0.5f, 0.5f, 0f) };
                        m_mesh.uv = new Vector2[] { new Vector2(0f, 0f), new Vector2(1f, 1f), new Vector2(1f, 0f), new Vector2(0f, 1f),
                            new Vector2(1f, 0f), new Vector2(1f, 1f), new Vector2(1f, 0f), new Vector2(1f, 1f) };
                        m_mesh.triangles = new int[] { 0, 1, 2, 1, 0, 3 };
                    }
                    m_ownsMesh = true;
                }
                return m_mesh;
            }
            set { m_mesh = value; m_ownsMesh = true; }
        }
    }
}
