// Stand-in for Unity's player: UnityEngine.Mesh, vertex data kept in arrays (not drawn).
using System;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        Vector3[] m_vertices = new Vector3[0];
        Vector3[] m_normals = new Vector3[0];
        Vector2[] m_uv = new Vector2[0];
        Color[] m_colors = new Color[0];
        int[] m_triangles = new int[0];

        public Mesh() { }

        public Vector3[] vertices { get => (Vector3[])m_vertices.Clone(); set => m_vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        public Vector3[] normals { get => (Vector3[])m_normals.Clone(); set => m_normals = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        public Vector2[] uv { get => (Vector2[])m_uv.Clone(); set => m_uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        public Color[] colors { get => (Color[])m_colors.Clone(); set => m_colors = value == null ? new Color[0] : (Color[])value.Clone(); }
        /// <summary>
        /// Unity refuses, with an error, a triangle list whose indices reach past the vertex count.
        /// This stub stores any indices without checking them.
        /// </summary>
        public int[] triangles { get => (int[])m_triangles.Clone(); set => m_triangles = value == null ? new int[0] : (int[])value.Clone(); }
        public Bounds bounds { get; set; }

        public void Clear()
        {
            m_vertices = new Vector3[0];
            m_normals = new Vector3[0];
            m_uv = new Vector2[0];
            m_colors = new Color[0];
            m_triangles = new int[0];
        }

        public void RecalculateBounds()
        {
            if (m_vertices.Length == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
            Bounds b = new Bounds(m_vertices[0], Vector3.zero);
            foreach (Vector3 v in m_vertices) b.Encapsulate(v);
            bounds = b;
        }

        internal override Object CloneAsset()
        {
            Mesh copy = (Mesh)base.CloneAsset();
            copy.m_vertices = (Vector3[])m_vertices.Clone();
            copy.m_normals = (Vector3[])m_normals.Clone();
            copy.m_uv = (Vector2[])m_uv.Clone();
            copy.m_colors = (Color[])m_colors.Clone();
            copy.m_triangles = (int[])m_triangles.Clone();
            return copy;
        }
    }
}
