// Stand-in for Unity's player: UnityEngine.RenderTexture (a size and format; nothing renders into it).
namespace UnityEngine
{
    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            m_width = width;
            m_height = height;
            this.depth = depth;
            this.format = format;
        }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public static RenderTexture active { get; set; }
        bool m_created;
        /// <summary>
        /// Create only sets a flag and reports success, where Unity allocates the texture on the
        /// GPU.
        /// </summary>
        public bool Create() { m_created = true; return true; }
        public void Release() => m_created = false;
    }
}
