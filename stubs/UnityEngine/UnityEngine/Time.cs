// Stand-in for Unity's player: UnityEngine.Time. PlayerLoop.RunFrame advances it; there is no
// wall clock, so realtimeSinceStartup is the sum of the unscaled frame times.
namespace UnityEngine
{
    public static class Time
    {
        static float s_timeScale = 1f;

        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        // A frame counts at most this long in game time, as Unity's default maximum delta time.
        internal const float maximumDeltaTime = 0.3333333f;
        public static int frameCount { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }

        public static float timeScale
        {
            get => s_timeScale;
            set => s_timeScale = value < 0f ? 0f : value;
        }
    }
}
