// Stand-in for Unity's player: UnityEngine.AnimationState, the play head of one clip.
namespace UnityEngine
{
    public sealed class AnimationState
    {
        internal bool m_playing;
        internal WrapMode m_wrapMode;
        internal Animation m_owner;

        internal AnimationState(Animation owner, string name, AnimationClip clip)
        {
            m_owner = owner;
            this.name = name;
            this.clip = clip;
            m_wrapMode = clip.wrapMode;
        }

        public string name { get; set; }
        public AnimationClip clip { get; private set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; }
        public int layer { get; set; }
        public AnimationBlendMode blendMode { get; set; }
        public float length => clip.length;

        public bool enabled
        {
            get => m_playing;
            set { m_playing = value; if (value) m_owner.MarkActive(); }
        }

        public WrapMode wrapMode
        {
            get => m_wrapMode == WrapMode.Default ? m_owner.wrapMode : m_wrapMode;
            set => m_wrapMode = value;
        }

        public float normalizedTime
        {
            get => length > 0f ? time / length : 0f;
            set => time = value * length;
        }

        // As Unity's tracked references: true while the state exists.
        public static implicit operator bool(AnimationState exists) => !ReferenceEquals(exists, null);

        // Moves the play head; a clip that does not repeat stops at its end.
        internal void Advance(float dt)
        {
            if (!m_playing) return;
            time += dt * speed;
            WrapMode mode = wrapMode;
            if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever) return;
            if ((speed >= 0f && time >= length) || (speed < 0f && time <= 0f))
            {
                m_playing = false;
                time = 0f;
                weight = 0f;
            }
        }
    }
}
