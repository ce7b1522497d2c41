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

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public int priority { get; set; } = 128;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public float panLevel { get; set; } = 1f;
        public float pan { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public AudioRolloffMode rolloffMode { get; set; }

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

        public void Play()
        {
            m_playing = true;
            m_paused = false;
            m_startTime = Time.time;
        }

        public void Play(ulong delay) => Play();

        public void PlayDelayed(float delay)
        {
            Play();
            m_startTime = Time.time + delay;
        }

        public void Stop() { m_playing = false; m_paused = false; }

        public void Pause()
        {
            if (!m_playing || m_paused) return;
            m_paused = true;
            m_pausedAt = Time.time;
        }

        public void UnPause()
        {
            if (!m_paused) return;
            m_paused = false;
            m_startTime += Time.time - m_pausedAt;
        }

        // One-shot sounds overlap what plays; nothing to track without audio output.
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }
}
