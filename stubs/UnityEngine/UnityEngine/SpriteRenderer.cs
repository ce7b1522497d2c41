// Stand-in for Unity's player: UnityEngine.SpriteRenderer (a data holder).
namespace UnityEngine
{
    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
}
