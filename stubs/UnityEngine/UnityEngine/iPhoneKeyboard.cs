// Stand-in for Unity's player: UnityEngine.iPhoneKeyboard, the Unity 3 name of the on-screen
// keyboard (see TouchScreenKeyboard: the host types and finishes).
namespace UnityEngine
{
    public sealed class iPhoneKeyboard : TouchScreenKeyboard
    {
        iPhoneKeyboard(string text, iPhoneKeyboardType type, bool multiline, bool secure)
            : base(text, (TouchScreenKeyboardType)type, multiline, secure) { }

        public static iPhoneKeyboard Open(string text, iPhoneKeyboardType keyboardType, bool autocorrection)
        {
            return Register(new iPhoneKeyboard(text, keyboardType, false, false));
        }
    }
}
