// Stand-in for Unity's player: UnityEngine.QualitySettings with Unity's default quality levels.
namespace UnityEngine
{
    public static class QualitySettings
    {
        static readonly string[] s_names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        static int s_level = 3;

        public static string[] names => (string[])s_names.Clone();

        public static void SetQualityLevel(int index) => SetQualityLevel(index, true);

        /// <summary>
        /// Ignores applyExpensiveChanges, which in Unity gates anti-aliasing changes.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            if (index >= 0 && index < s_names.Length) s_level = index;
        }
    }
}
