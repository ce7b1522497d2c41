// Stand-in for Unity's player: UnityEngine.Renderer, a data holder for what would be drawn.
// As in Unity, reading `material` gives the renderer its own copy of the shared material.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_sharedMaterials = new Material[0];
        [NonSerialized] bool m_ownsMaterial;

        public bool enabled { get; set; } = true;

        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);

        public Material sharedMaterial
        {
            get => m_sharedMaterials.Length > 0 ? m_sharedMaterials[0] : null;
            set
            {
                if (m_sharedMaterials.Length == 0) m_sharedMaterials = new Material[1];
                m_sharedMaterials[0] = value;
                m_ownsMaterial = false;
            }
        }

        public Material material
        {
            get
            {
                // A placeholder prefab given a material that was not there (null) holds a blank one.
                if (!m_ownsMaterial || (m_placeholder && sharedMaterial == null))
                {
                    Material shared = sharedMaterial;
                    Material own = shared != null ? new Material(shared) { name = shared.name + " (Instance)" } : new Material(Shader.Find("Diffuse"));
                    // A placeholder prefab's renderer draws a blank sheet of 96-pixel icon cells.
                    if (shared == null && m_placeholder) own.mainTexture = new Texture2D(480, 480);
                    sharedMaterial = own;
                    m_ownsMaterial = true;
                }
                return m_sharedMaterials[0];
            }
            set { sharedMaterial = value; m_ownsMaterial = true; }
        }

        public Material[] materials
        {
            get
            {
                if (!m_ownsMaterial)
                {
                    if (m_sharedMaterials.Length == 0) m_sharedMaterials = new Material[] { null };
                    for (int i = 0; i < m_sharedMaterials.Length; i++)
                    {
                        Material shared = m_sharedMaterials[i];
                        m_sharedMaterials[i] = shared != null ? new Material(shared) { name = shared.name + " (Instance)" } : new Material(Shader.Find("Diffuse"));
                    }
                    m_ownsMaterial = true;
                }
                return (Material[])m_sharedMaterials.Clone();
            }
            set { m_sharedMaterials = value == null ? new Material[0] : (Material[])value.Clone(); m_ownsMaterial = true; }
        }
    }
}
