// Stand-in for Unity's player: UnityEngine.Input. There is no device: the host sets the
// touches, keys, mouse and accelerometer (the public setters and Set* methods belong to the
// stand-in only). Key and button "down"/"up" edges last until the end of the frame
// (PlayerLoop.RunFrame calls EndFrame); touches stay as set until the host sets others.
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
        static readonly bool[] s_mouseHeld = new bool[3];
        static readonly bool[] s_mouseDown = new bool[3];
        static readonly bool[] s_mouseUp = new bool[3];

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 acceleration { get; set; } = new Vector3(0f, 0f, -1f);
        public static Vector3 mousePosition { get; set; }
        public static bool anyKey => s_held.Count > 0 || s_mouseHeld[0] || s_mouseHeld[1] || s_mouseHeld[2];
        public static bool anyKeyDown => s_down.Count > 0 || s_mouseDown[0] || s_mouseDown[1] || s_mouseDown[2];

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
        public static bool GetKey(string name) => TryKey(name, out KeyCode k) && GetKey(k);
        public static bool GetKeyDown(string name) => TryKey(name, out KeyCode k) && GetKeyDown(k);
        public static bool GetKeyUp(string name) => TryKey(name, out KeyCode k) && GetKeyUp(k);

        static bool TryKey(string name, out KeyCode key)
        {
            string n = name.Replace(" ", "");
            if (n.Length == 1 && char.IsDigit(n[0])) n = "Alpha" + n;
            return Enum.TryParse(n, true, out key);
        }

        // Host: press (true) or release (false) a key; it counts as down/up until EndFrame.
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && s_held.Add(key)) s_down.Add(key);
            else if (!pressed && s_held.Remove(key)) s_up.Add(key);
        }

        public static bool GetMouseButton(int button) => button >= 0 && button < 3 && s_mouseHeld[button];
        public static bool GetMouseButtonDown(int button) => button >= 0 && button < 3 && s_mouseDown[button];
        public static bool GetMouseButtonUp(int button) => button >= 0 && button < 3 && s_mouseUp[button];

        // Host: press or release a mouse button.
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && !s_mouseHeld[button]) s_mouseDown[button] = true;
            if (!pressed && s_mouseHeld[button]) s_mouseUp[button] = true;
            s_mouseHeld[button] = pressed;
        }

        public static float GetAxis(string axisName) => GetAxisRaw(axisName);
        public static float GetAxisRaw(string axisName) => s_axes.TryGetValue(axisName, out float v) ? v : 0f;

        // Host: the value of a named axis ("Horizontal", "Vertical", ...).
        public static void SetAxis(string axisName, float value) => s_axes[axisName] = value;

        // Host: ends the frame's key and button edges (down/up).
        public static void EndFrame()
        {
            s_down.Clear();
            s_up.Clear();
            for (int i = 0; i < 3; i++) { s_mouseDown[i] = false; s_mouseUp[i] = false; }
        }

        public static void ResetInputAxes()
        {
            s_axes.Clear();
            EndFrame();
        }
    }
}
