// Stand-in for Unity's player: UnityEngine.Animator (Mecanim). The controllers are art that is
// not here: an Animator without one keeps its parameters and plays whatever state it is told.
// One that a prefab's data gives a controller (Resources) has its layers, each starting in its
// "default" state and entering the state that an integer parameter's value names (a state it is
// already in goes on):
//   { "layers": [ { "default": "BaseLayer.NPC_300Born", "State": { "1": "BaseLayer.NPC_300Run" } } ] }
// A state its controller does not hold is not played: Unity warns and the layer stays where it
// is. The current state's time advances with game time and the animator's speed (a state lasts
// one second).
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        static readonly List<Animator> s_active = new List<Animator>();

        [System.NonSerialized] readonly Dictionary<int, object> m_params = new Dictionary<int, object>();
        [System.NonSerialized] readonly Dictionary<int, KeyValuePair<int, float>> m_layers = new Dictionary<int, KeyValuePair<int, float>>();
        [System.NonSerialized] readonly Dictionary<int, float> m_layerWeights = new Dictionary<int, float>();
        [System.NonSerialized] bool m_recording;
        [System.NonSerialized] bool m_playback;
        [System.NonSerialized] float m_recordTime;
        [System.NonSerialized] float m_playbackTime;

        internal JsonElement m_controller;

        public float speed { get; set; } = 1f;

        // Without a controller: one base layer.
        public int layerCount => m_controller.ValueKind == JsonValueKind.Object ? m_controller.GetProperty("layers").GetArrayLength() : 1;
        public void SetLayerWeight(int layerIndex, float weight) => m_layerWeights[layerIndex] = weight;

        // The recorder: times are seconds since StartRecording; -1 while nothing was recorded.
        public float recorderStartTime { get; set; } = -1f;
        public float recorderStopTime { get; set; } = -1f;

        /// <summary>
        /// frameCount is ignored here and recording runs until StopRecording, whereas Unity records
        /// at most that many frames.
        /// </summary>
        public void StartRecording(int frameCount)
        {
            m_recording = true;
            m_recordTime = 0f;
            recorderStartTime = 0f;
            recorderStopTime = -1f;
            MarkActive();
        }

        public void StopRecording()
        {
            if (!m_recording) return;
            m_recording = false;
            recorderStopTime = m_recordTime;
        }

        public void StartPlayback()
        {
            m_playback = true;
            m_playbackTime = System.Math.Max(0f, recorderStartTime);
        }

        public void StopPlayback() => m_playback = false;

        public float playbackTime
        {
            get => m_playback ? m_playbackTime : -1f;
            set => m_playbackTime = recorderStopTime < 0f ? value : Mathf.Clamp(value, System.Math.Max(0f, recorderStartTime), recorderStopTime);
        }

        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return (int)~crc;
        }

        public void SetBool(string name, bool value) => m_params[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => m_params[id] = value;
        public void SetInteger(string name, int value)
        {
            m_params[StringToHash(name)] = value;
            if (m_controller.ValueKind != JsonValueKind.Object) return;
            JsonElement layers = m_controller.GetProperty("layers");
            for (int i = 0; i < layers.GetArrayLength(); i++)
                if (layers[i].TryGetProperty(name, out JsonElement states) && states.TryGetProperty(value.ToString(), out JsonElement state)
                    && GetCurrentAnimatorStateInfo(i).nameHash != StringToHash(state.GetString()))
                    Enter(StringToHash(state.GetString()), i, 0f);
        }

        /// <summary>
        /// Unlike the name overload, this one only stores the value and never changes state; in
        /// Unity both overloads behave alike.
        /// </summary>
        public void SetInteger(int id, int value) => m_params[id] = value;
        public void SetFloat(string name, float value) => m_params[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => m_params[id] = value;
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => m_params.TryGetValue(id, out object v) && v is float f ? f : 0f;
        /// <summary>
        /// A trigger stays true here because no transition consumes it; in Unity a transition that
        /// uses a trigger resets it.
        /// </summary>
        public void SetTrigger(string name) => m_params[StringToHash(name)] = true;
        public void SetTrigger(int id) => m_params[id] = true;

        /// <summary>
        /// The omitted normalized time is 0 here, so a state that is already playing restarts; in
        /// Unity the default is negative infinity, which lets such a state go on from its current
        /// time.
        /// </summary>
        public void Play(string stateName) => Play(StringToHash(stateName), -1, 0f);
        public void Play(string stateName, int layer) => Play(StringToHash(stateName), layer, 0f);
        public void Play(string stateName, int layer, float normalizedTime) => Play(StringToHash(stateName), layer, normalizedTime);
        public void Play(int stateNameHash) => Play(stateNameHash, -1, 0f);
        public void Play(int stateNameHash, int layer) => Play(stateNameHash, layer, 0f);

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            // A layer of -1 checks and plays only the first layer here; Unity plays the first
            // state with that hash on any layer.
            if (m_controller.ValueKind == JsonValueKind.Object && !Holds(m_controller.GetProperty("layers")[layer < 0 ? 0 : layer], stateNameHash))
            {
                Debug.LogWarning("Animator.Play: State could not be found");
                return;
            }
            Enter(stateNameHash, layer, normalizedTime);
        }

        static bool Holds(JsonElement layer, int stateNameHash)
        {
            foreach (JsonProperty p in layer.EnumerateObject())
            {
                if (p.Value.ValueKind == JsonValueKind.String && StringToHash(p.Value.GetString()) == stateNameHash) return true;
                if (p.Value.ValueKind == JsonValueKind.Object)
                    foreach (JsonProperty state in p.Value.EnumerateObject())
                        if (StringToHash(state.Value.GetString()) == stateNameHash) return true;
            }
            return false;
        }

        void Enter(int stateNameHash, int layer, float normalizedTime)
        {
            m_layers[layer < 0 ? 0 : layer] = new KeyValuePair<int, float>(stateNameHash, float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);
            MarkActive();
        }

        void MarkActive()
        {
            if (!s_active.Contains(this)) s_active.Add(this);
        }

        /// <summary>
        /// The transition duration is ignored and the state is entered at once, whereas Unity
        /// blends over that duration.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration) => Play(stateName, -1, 0f);
        public void CrossFade(string stateName, float transitionDuration, int layer) => Play(stateName, layer, 0f);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (!m_layers.TryGetValue(layerIndex, out KeyValuePair<int, float> s) && m_controller.ValueKind == JsonValueKind.Object
                && m_controller.GetProperty("layers")[layerIndex].TryGetProperty("default", out JsonElement first))
                s = new KeyValuePair<int, float>(StringToHash(first.GetString()), 0f);
            // Every state reports a length of one second here; Unity reports the length of the
            // state's clip.
            return new AnimatorStateInfo(s.Key, s.Value, 1f);
        }

        internal static void Tick(float dt)
        {
            foreach (Animator a in s_active.ToArray())
            {
                if (a.m_destroyed) { s_active.Remove(a); continue; }
                if (!a.enabled || !a.gameObject.activeInHierarchy || a.m_playback) continue;
                if (a.m_recording) a.m_recordTime += dt * a.speed;
                foreach (int layer in new List<int>(a.m_layers.Keys))
                {
                    KeyValuePair<int, float> s = a.m_layers[layer];
                    a.m_layers[layer] = new KeyValuePair<int, float>(s.Key, s.Value + dt * a.speed);
                }
            }
        }
    }
}
