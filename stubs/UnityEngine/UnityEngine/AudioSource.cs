// Stand-in for Unity's player: UnityEngine.AudioSource. No sound is made; a source "plays" for
// its clip's length (scaled by pitch) from the moment Play is called, or until stopped.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        [System.NonSerialized] bool m_playing;
        [System.NonSerialized] bool m_paused;
        [System.NonSerialized] float m_startTime;
        [System.NonSerialized] float m_pausedAt;

        AudioClip m_clip;

        // A placeholder prefab's source holds a blank clip, as the game's sound prefabs do.
        public AudioClip clip { get => m_clip ?? (m_placeholder ? m_clip = new AudioClip() : null); set => m_clip = value; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public int priority { get; set; } = 128;

        float Duration => clip == null ? 0f : clip.length / (pitch == 0f ? 1f : System.Math.Abs(pitch));

        public bool isPlaying => m_playing && !m_paused && (loop || Time.time - m_startTime < Duration);

        public float time
        {
            get
            {
                if (!m_playing || Duration <= 0f) return 0f;
                float t = (m_paused ? m_pausedAt : Time.time) - m_startTime;
                return loop ? t % Duration : System.Math.Min(t, Duration);
            }
            set => m_startTime = Time.time - value;
        }

        // Play on a paused source resumes it.
        public void Play()
        {
            if (m_paused)
            {
                m_paused = false;
                m_startTime += Time.time - m_pausedAt;
                return;
            }
            m_playing = true;
            m_paused = false;
            m_startTime = Time.time;
        }

        public void Play(ulong delay) => Play();

        public void Stop() { m_playing = false; m_paused = false; }

        public void Pause()
        {
            if (!m_playing || m_paused) return;
            m_paused = true;
            m_pausedAt = Time.time;
        }
    }
}
