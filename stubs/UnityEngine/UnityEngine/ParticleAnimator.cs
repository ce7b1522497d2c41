// Stand-in for Unity's player: UnityEngine.ParticleAnimator (legacy particles), a data holder.
namespace UnityEngine
{
    public sealed class ParticleAnimator : Component
    {
        public bool autodestruct { get; set; }
        public bool doesAnimateColor { get; set; } = true;
        public Color[] colorAnimation { get; set; } = new Color[5];
        public Vector3 worldRotationAxis { get; set; }
        public Vector3 localRotationAxis { get; set; }
        public Vector3 force { get; set; }
        public Vector3 rndForce { get; set; }
        public float damping { get; set; } = 1f;
        public float sizeGrow { get; set; }
    }
}
