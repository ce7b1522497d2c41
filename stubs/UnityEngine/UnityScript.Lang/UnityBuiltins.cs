// Stand-in for the UnityScript runtime that Unity's player ships: UnityScript.Lang.UnityBuiltins,
// the global functions of UnityScript.
using System.Globalization;

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        public static int parseInt(string value) => int.Parse(value, CultureInfo.InvariantCulture);
        public static int parseInt(float value) => (int)value;
        public static int parseInt(double value) => (int)value;
        public static int parseInt(int value) => value;

        public static float parseFloat(string value) => float.Parse(value, CultureInfo.InvariantCulture);
        public static float parseFloat(float value) => value;
        public static float parseFloat(double value) => (float)value;
        public static float parseFloat(int value) => value;
    }
}
