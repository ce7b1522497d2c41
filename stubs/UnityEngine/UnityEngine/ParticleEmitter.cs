// Stand-in for Unity's player: UnityEngine.ParticleEmitter (legacy particles), a data holder.
namespace UnityEngine
{
    public class ParticleEmitter : Component
    {
        public bool enabled { get; set; } = true;
        public bool emit { get; set; } = true;
        public float minSize { get; set; } = 0.1f;
        public float maxSize { get; set; } = 0.1f;
        public float minEnergy { get; set; } = 3f;
        public float maxEnergy { get; set; } = 3f;
        public float minEmission { get; set; } = 50f;
        public float maxEmission { get; set; } = 50f;
        public Vector3 worldVelocity { get; set; }
        public Vector3 rndVelocity { get; set; }

        // Nothing is simulated: an emitting emitter holds its steady-state count.
        public int particleCount => emit && enabled ? (int)((minEmission + maxEmission) * 0.5f * (minEnergy + maxEnergy) * 0.5f) : 0;

        public void Emit() { }
        public void Emit(int count) { }
        public void ClearParticles() { }
    }
}
