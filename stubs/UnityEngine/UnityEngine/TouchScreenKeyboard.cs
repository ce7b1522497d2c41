// Stand-in for Unity's player: UnityEngine.TouchScreenKeyboard, the on-screen keyboard. There is
// no screen: the host types by setting `text` and finishes with `done` (or `wasCanceled`); both
// setters belong to the stand-in only.
namespace UnityEngine
{
    public class TouchScreenKeyboard
    {
        static TouchScreenKeyboard s_open;
        bool m_done;
        bool m_canceled;

        protected TouchScreenKeyboard(string text, TouchScreenKeyboardType type, bool multiline, bool secure)
        {
            this.text = text ?? string.Empty;
            this.type = type;
            this.secure = secure;
            active = true;
        }

        public string text { get; set; }
        public TouchScreenKeyboardType type { get; }
        public bool secure { get; }
        public bool active { get; set; }

        public bool done
        {
            get => m_done;
            set { m_done = value; if (value) active = false; }
        }

        public bool wasCanceled
        {
            get => m_canceled;
            set { m_canceled = value; if (value) done = true; }
        }

        /// <summary>
        /// Always true in this stub; in Unity, isSupported depends on the platform.
        /// </summary>
        public static bool isSupported => true;
        public static bool visible => s_open != null && s_open.active;
        /// <summary>
        /// A fixed strip 40% of the screen's height, only while a keyboard is active; Unity reports
        /// the area of the real on-screen keyboard.
        /// </summary>
        public static Rect area => visible ? new Rect(0f, 0f, Screen.width, Screen.height * 0.4f) : new Rect(0f, 0f, 0f, 0f);

        // The keyboard opened last (null when none), for the host to type into.
        public static TouchScreenKeyboard current => s_open;

        public static TouchScreenKeyboard Open(string text) => Open(text, TouchScreenKeyboardType.Default, true, false, false, false, string.Empty);
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) => Open(text, keyboardType, true, false, false, false, string.Empty);
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection) => Open(text, keyboardType, autocorrection, false, false, false, string.Empty);
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline) => Open(text, keyboardType, autocorrection, multiline, false, false, string.Empty);
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure) => Open(text, keyboardType, autocorrection, multiline, secure, false, string.Empty);
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert) => Open(text, keyboardType, autocorrection, multiline, secure, alert, string.Empty);

        /// <summary>
        /// autocorrection, alert and textPlaceholder are ignored, and multiline is not stored; no
        /// keyboard appears, unlike Unity, which hands these to the platform keyboard.
        /// </summary>
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
        {
            return Register(new TouchScreenKeyboard(text, keyboardType, multiline, secure));
        }

        internal static T Register<T>(T keyboard) where T : TouchScreenKeyboard
        {
            if (s_open != null) s_open.active = false;
            s_open = keyboard;
            return keyboard;
        }
    }
}
