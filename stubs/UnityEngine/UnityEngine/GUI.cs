// Stand-in for Unity's player: UnityEngine.GUI (immediate-mode GUI). Nothing is drawn and no
// keys reach the fields, so a text field gives back its text (cut to its maximum length);
// the host may move the keyboard focus with FocusControl.
namespace UnityEngine
{
    public static class GUI
    {
        static string s_nextControlName = string.Empty;
        static string s_focused = string.Empty;

        public static void SetNextControlName(string name) => s_nextControlName = name ?? string.Empty;
        public static string GetNameOfFocusedControl() => s_focused;
        public static void FocusControl(string name) => s_focused = name ?? string.Empty;

        static string Field(string text, int maxLength)
        {
            s_nextControlName = string.Empty;
            if (text == null) text = string.Empty;
            return maxLength >= 0 && text.Length > maxLength ? text.Substring(0, maxLength) : text;
        }

        public static string TextField(Rect position, string text) => Field(text, -1);
        public static string TextField(Rect position, string text, int maxLength) => Field(text, maxLength);
        public static string TextField(Rect position, string text, GUIStyle style) => Field(text, -1);
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style) => Field(text, maxLength);
        public static string TextArea(Rect position, string text) => Field(text, -1);
        public static string TextArea(Rect position, string text, int maxLength) => Field(text, maxLength);
        public static string TextArea(Rect position, string text, GUIStyle style) => Field(text, -1);
        public static string TextArea(Rect position, string text, int maxLength, GUIStyle style) => Field(text, maxLength);
        public static string PasswordField(Rect position, string password, char maskChar) => Field(password, -1);
        public static string PasswordField(Rect position, string password, char maskChar, int maxLength) => Field(password, maxLength);
        public static string PasswordField(Rect position, string password, char maskChar, GUIStyle style) => Field(password, -1);
        public static string PasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style) => Field(password, maxLength);
    }
}
