// Stand-in for Unity's player: UnityEngine.GUIText, screen text (a data holder).
namespace UnityEngine
{
    public sealed class GUIText : Behaviour
    {
        public string text { get; set; } = string.Empty;
        public Color color { get; set; } = Color.white;
        public Font font { get; set; }
        public int fontSize { get; set; }
        public Material material { get; set; }
        public TextAnchor anchor { get; set; }
        public TextAlignment alignment { get; set; }
    }
}
