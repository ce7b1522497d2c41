// Stand-in for Unity's player: UnityEngine.ParticleAnimator (legacy particles), a data holder.
namespace UnityEngine
{
    public sealed class ParticleAnimator : Component
    {
        public bool autodestruct { get; set; }
        public Vector3 worldRotationAxis { get; set; }
        public Color[] colorAnimation { get; set; } = new Color[5];
        public Vector3 force { get; set; }
    }
}
