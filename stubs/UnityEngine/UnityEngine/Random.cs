// Stand-in for Unity's player: UnityEngine.Random over a seeded System.Random.
namespace UnityEngine
{
    public static class Random
    {
        static int s_seed = System.Environment.TickCount;
        static System.Random s_random = new System.Random(s_seed);

        public static int seed
        {
            get => s_seed;
            set { s_seed = value; s_random = new System.Random(value); }
        }

        // In [0, 1], both ends included, as Unity's.
        public static float value => (float)(s_random.Next(0, 16777217) / 16777216.0);

        // Floats: min and max included. Ints: max excluded (min when max <= min).
        public static float Range(float min, float max) => min + (max - min) * value;

        public static int Range(int min, int max) => max <= min ? min : s_random.Next(min, max);

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = s_random.NextDouble() * 2.0 * System.Math.PI;
                double r = System.Math.Sqrt(s_random.NextDouble());
                return new Vector2((float)(r * System.Math.Cos(angle)), (float)(r * System.Math.Sin(angle)));
            }
        }
    }
}
