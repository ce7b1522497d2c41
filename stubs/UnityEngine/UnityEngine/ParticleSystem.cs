// Stand-in for Unity's player: UnityEngine.ParticleSystem (Shuriken). No particles are drawn;
// a system "plays" from Play for its duration plus its particles' lifetime, or until stopped,
// and stays alive after a stop while its last particles would live.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        [System.NonSerialized] bool m_playing;
        [System.NonSerialized] bool m_paused;
        [System.NonSerialized] float m_startTime;
        [System.NonSerialized] float m_pausedAt;
        [System.NonSerialized] float m_stoppedAt = float.NegativeInfinity;

        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public float playbackSpeed { get; set; } = 1f;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public Color startColor { get; set; } = Color.white;
        public float emissionRate { get; set; } = 10f;
        public bool enableEmission { get; set; } = true;

        float Elapsed => ((m_paused ? m_pausedAt : Time.time) - m_startTime) * playbackSpeed;

        public bool isPlaying => m_playing && !m_paused && (loop || Elapsed < startDelay + duration + startLifetime);
        public bool isStopped => !isPlaying && !m_paused;
        public float time => m_playing ? (loop ? Elapsed % duration : System.Math.Min(Elapsed, duration)) : 0f;
        /// <summary>
        /// A fixed estimate, emissionRate times startLifetime, while playing; Unity counts the
        /// particles that are alive.
        /// </summary>
        public int particleCount => isPlaying && enableEmission ? (int)(emissionRate * startLifetime) : 0;

        public bool IsAlive() => isPlaying || m_paused || (Time.time - m_stoppedAt) * playbackSpeed < startLifetime;

        public void Play() => Play(true);

        public void Play(bool withChildren)
        {
            if (m_paused) m_startTime += Time.time - m_pausedAt;
            else m_startTime = Time.time;
            m_playing = true;
            m_paused = false;
            if (withChildren) foreach (ParticleSystem child in Children()) child.Play(false);
        }

        public void Stop() => Stop(true);

        public void Stop(bool withChildren)
        {
            if (isPlaying) m_stoppedAt = Time.time;
            m_playing = false;
            m_paused = false;
            if (withChildren) foreach (ParticleSystem child in Children()) child.Stop(false);
        }

        public void Pause() => Pause(true);

        public void Pause(bool withChildren)
        {
            if (m_playing && !m_paused)
            {
                m_paused = true;
                m_pausedAt = Time.time;
            }
            if (withChildren) foreach (ParticleSystem child in Children()) child.Pause(false);
        }

        /// <summary>
        /// Does nothing: Unity's Clear removes all particles, but here IsAlive can stay true
        /// afterwards.
        /// </summary>
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Emit(int count) { }
        /// <summary>
        /// Only moves the start back by t seconds; Unity's Simulate fast-forwards the system and
        /// then pauses it.
        /// </summary>
        public void Simulate(float t) => m_startTime = Time.time - t;

        System.Collections.Generic.IEnumerable<ParticleSystem> Children()
        {
            foreach (ParticleSystem p in gameObject.GetComponentsInChildren<ParticleSystem>(true))
                if (p != this) yield return p;
        }
    }
}
