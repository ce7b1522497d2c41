// Stand-in for Unity's player: UnityEngine.Font (no glyphs are rasterised).
namespace UnityEngine
{
    public sealed class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }

        public Material material { get; set; }
        public bool dynamic => true;
        public int fontSize { get; set; } = 16;
    }
}
