// Stand-in for Unity's player: UnityEngine.Screen. The host sets the size (default 960x640,
// a landscape phone of the era).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 960;
        public static int height { get; set; } = 640;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }
}
