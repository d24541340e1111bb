// Stand-in for UnityEngine.Random (engine random numbers: int Range max exclusive, float Range max inclusive).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Rng = new System.Random();

        public static void InitState(int seed)
        {
            s_Rng = new System.Random(seed);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive)
            {
                return minInclusive;
            }
            if (maxExclusive < minInclusive)
            {
                // The engine returns a value in (max, min] when the bounds are swapped.
                return maxExclusive + 1 + s_Rng.Next(minInclusive - maxExclusive);
            }
            return s_Rng.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        // Uniform in [0, 1], both ends included.
        public static float value
        {
            get { return s_Rng.Next(0, 0x1000001) / (float)0x1000000; }
        }
    }
}
