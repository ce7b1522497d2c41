// Stand-in for Unity's player: UnityEngine.Input. There is no device: the host sets the
// touches, keys, axes, mouse position and accelerometer (the public setters and the Set* and
// EndFrame methods belong to the stand-in only). Key "down"/"up" edges last until the end of
// the frame (PlayerLoop.RunFrame calls EndFrame); touches stay as set until the host sets others.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static Touch[] s_touches = new Touch[0];
        static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();

        public static Vector3 acceleration { get; set; } = new Vector3(0f, 0f, -1f);
        public static Vector3 mousePosition { get; set; }

        public static int touchCount => s_touches.Length;
        public static Touch[] touches => (Touch[])s_touches.Clone();

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_touches.Length) throw new ArgumentException("Index out of bounds.");
            return s_touches[index];
        }

        // Host: the touches of this frame.
        public static void SetTouches(params Touch[] touches) => s_touches = touches ?? new Touch[0];

        public static bool GetKey(KeyCode key) => s_held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_up.Contains(key);

        // Host: press (true) or release (false) a key; it counts as down/up until EndFrame.
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && s_held.Add(key)) s_down.Add(key);
            else if (!pressed && s_held.Remove(key)) s_up.Add(key);
        }

        public static float GetAxisRaw(string axisName) => s_axes.TryGetValue(axisName, out float v) ? v : 0f;

        // Host: the value of a named axis ("Horizontal", "Vertical", ...).
        public static void SetAxis(string axisName, float value) => s_axes[axisName] = value;

        // Host: ends the frame's key edges (down/up).
        public static void EndFrame()
        {
            s_down.Clear();
            s_up.Clear();
        }
    }
}
