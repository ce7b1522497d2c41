// Stand-in for Unity's player: UnityEngine.Animation (legacy). Nothing moves on screen, but the
// play heads advance with game time so IsPlaying and normalizedTime behave; a state asked for
// by a name it does not know is made on first ask, with a one-second clip.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animation : Behaviour, IEnumerable
    {
        static readonly List<Animation> s_active = new List<Animation>();

        [System.NonSerialized] readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
        [System.NonSerialized] readonly List<AnimationState> m_order = new List<AnimationState>();
        [System.NonSerialized] readonly List<string> m_queue = new List<string>();

        // A model's animation always has its default clip; the one of a prefab that is not here is
        // made up on first ask.
        AnimationClip m_clip;
        public AnimationClip clip { get => m_clip ?? (m_clip = new AnimationClip { name = "Default" }); set => m_clip = value; }
        public WrapMode wrapMode { get; set; }

        /// <summary>
        /// Unlike Unity, whose indexer gives null for a name that has no clip, this one never gives
        /// null for a non-null name.
        /// </summary>
        public AnimationState this[string name] => State(name);

        AnimationState State(string name)
        {
            if (name == null) return null;
            if (!m_states.TryGetValue(name, out AnimationState s))
            {
                AnimationClip c = m_clip != null && m_clip.name == name ? m_clip : new AnimationClip { name = name };
                s = new AnimationState(this, name, c);
                m_states[name] = s;
                m_order.Add(s);
            }
            return s;
        }

        internal void MarkActive()
        {
            if (!s_active.Contains(this)) s_active.Add(this);
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in m_order) if (s.m_playing) return true;
                return false;
            }
        }

        public bool IsPlaying(string name) => m_states.TryGetValue(name, out AnimationState s) && s.m_playing;

        public bool Play() => m_clip != null ? Play(m_clip.name) : (m_order.Count > 0 && Play(m_order[0].name));
        public bool Play(PlayMode mode) => Play();
        public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);

        /// <summary>
        /// Any non-null name plays and returns true here, where Unity returns false when it has no
        /// clip by that name.
        /// </summary>
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = State(animation);
            if (s == null) return false;
            foreach (AnimationState other in m_order)
                if (other != s && (mode == PlayMode.StopAll || other.layer == s.layer)) StopState(other);
            s.time = s.speed < 0f ? s.length : 0f;
            s.weight = 1f;
            s.enabled = true;
            return true;
        }

        public void CrossFade(string animation) => CrossFade(animation, 0.3f, PlayMode.StopSameLayer);
        public void CrossFade(string animation, float fadeLength) => CrossFade(animation, fadeLength, PlayMode.StopSameLayer);

        /// <summary>
        /// The fade length is ignored. Other states stop at once and this one takes full weight,
        /// where Unity fades over fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength, PlayMode mode)
        {
            AnimationState s = State(animation);
            bool keepTime = s.m_playing;
            foreach (AnimationState other in m_order)
                if (other != s && (mode == PlayMode.StopAll || other.layer == s.layer)) StopState(other);
            if (!keepTime) s.time = 0f;
            s.weight = 1f;
            s.enabled = true;
        }

        public void Blend(string animation) => Blend(animation, 1f, 0.3f);
        public void Blend(string animation, float targetWeight) => Blend(animation, targetWeight, 0.3f);

        /// <summary>
        /// The weight jumps to targetWeight at once, where Unity moves it there over fadeLength.
        /// </summary>
        public void Blend(string animation, float targetWeight, float fadeLength)
        {
            AnimationState s = State(animation);
            s.weight = targetWeight;
            s.enabled = true;
        }

        public AnimationState PlayQueued(string animation) => PlayQueued(animation, QueueMode.CompleteOthers);
        public AnimationState PlayQueued(string animation, QueueMode queue) => PlayQueued(animation, queue, PlayMode.StopSameLayer);

        /// <summary>
        /// Returns the named state itself, where Unity plays a queued copy of it.
        /// </summary>
        public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
        {
            if (queue == QueueMode.PlayNow || !isPlaying) { Play(animation, mode); return State(animation); }
            m_queue.Add(animation);
            return State(animation);
        }

        public AnimationState CrossFadeQueued(string animation) => PlayQueued(animation);
        public AnimationState CrossFadeQueued(string animation, float fadeLength) => PlayQueued(animation);
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) => PlayQueued(animation, queue);

        static void StopState(AnimationState s)
        {
            s.m_playing = false;
            s.time = 0f;
            s.weight = 0f;
        }

        public void Stop()
        {
            foreach (AnimationState s in m_order) StopState(s);
            m_queue.Clear();
        }

        public void Stop(string name)
        {
            if (m_states.TryGetValue(name, out AnimationState s)) StopState(s);
        }

        public void Sample() { }

        public IEnumerator GetEnumerator() => m_order.ToArray().GetEnumerator();

        // Called by PlayerLoop after Update: advances what plays and starts what was queued.
        internal static void Tick(float dt)
        {
            foreach (Animation a in s_active.ToArray())
            {
                if (a.m_destroyed) { s_active.Remove(a); continue; }
                if (!a.enabled || !a.gameObject.activeInHierarchy) continue;
                foreach (AnimationState s in a.m_order.ToArray()) s.Advance(dt);
                if (!a.isPlaying)
                {
                    if (a.m_queue.Count > 0)
                    {
                        string next = a.m_queue[0];
                        a.m_queue.RemoveAt(0);
                        a.Play(next);
                    }
                    else s_active.Remove(a);
                }
            }
        }
    }
}
