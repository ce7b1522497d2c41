// Stand-in for the UnityScript runtime that Unity's player ships: UnityScript.Lang.Extensions,
// the `length` that UnityScript gives arrays and strings.
namespace UnityScript.Lang
{
    public static class Extensions
    {
        public static int get_length(System.Array a) => a.Length;
        public static int get_length(string s) => s.Length;
    }
}
