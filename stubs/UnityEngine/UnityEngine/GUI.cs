// Stand-in for Unity's player: UnityEngine.GUI (immediate-mode GUI). Nothing is drawn. As on a
// phone, a touch that begins inside a text field (GUI rects count from the top of the screen)
// focuses it and opens the on-screen keyboard with its text; the field then gives back what the
// keyboard holds until the keyboard closes (cut to its maximum length). The host may also move
// the keyboard focus with FocusControl.
namespace UnityEngine
{
    public static class GUI
    {
        static string s_nextControlName = string.Empty;
        static string s_focused = string.Empty;

        public static void SetNextControlName(string name) => s_nextControlName = name ?? string.Empty;
        public static string GetNameOfFocusedControl() => s_focused;
        public static void FocusControl(string name) => s_focused = name ?? string.Empty;

        static TouchScreenKeyboard s_keyboard;
        static Rect s_keyboardField;

        static string Field(string text, int maxLength)
        {
            s_nextControlName = string.Empty;
            if (text == null) text = string.Empty;
            return maxLength >= 0 && text.Length > maxLength ? text.Substring(0, maxLength) : text;
        }

        static string Field(Rect position, string text, int maxLength, bool multiline)
        {
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began
                && position.Contains(new Vector2(Input.GetTouch(0).position.x, Screen.height - Input.GetTouch(0).position.y)))
            {
                s_focused = s_nextControlName;
                s_keyboardField = position;
                s_keyboard = TouchScreenKeyboard.Open(text, TouchScreenKeyboardType.Default, true, multiline);
            }
            if (s_keyboard != null && s_keyboardField == position)
            {
                text = s_keyboard.text;
                if (!s_keyboard.active) s_keyboard = null;
            }
            return Field(text, maxLength);
        }

        public static string TextField(Rect position, string text) => Field(position, text, -1, false);
        public static string TextField(Rect position, string text, int maxLength) => Field(position, text, maxLength, false);
        public static string TextField(Rect position, string text, GUIStyle style) => Field(position, text, -1, false);
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style) => Field(position, text, maxLength, false);
        public static string TextArea(Rect position, string text) => Field(position, text, -1, true);
        public static string TextArea(Rect position, string text, int maxLength) => Field(position, text, maxLength, true);
        public static string TextArea(Rect position, string text, GUIStyle style) => Field(position, text, -1, true);
        public static string TextArea(Rect position, string text, int maxLength, GUIStyle style) => Field(position, text, maxLength, true);
        public static string PasswordField(Rect position, string password, char maskChar) => Field(password, -1);
        public static string PasswordField(Rect position, string password, char maskChar, int maxLength) => Field(password, maxLength);
        public static string PasswordField(Rect position, string password, char maskChar, GUIStyle style) => Field(password, -1);
        public static string PasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style) => Field(password, maxLength);
    }
}
