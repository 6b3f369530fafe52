// Stand-in of Unity's Random, written from the scripts' use (never from Unity's source).
namespace UnityEngine
{
    /// <summary>
    /// The engine's random numbers. The sequence differs from Unity's but is repeatable: it starts
    /// from seed 0 and InitState restarts it from any seed.
    /// </summary>
    public static class Random
    {
        private static System.Random rng = new System.Random(0);

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        /// <summary>Back to the start state (seed 0); called by Host.Reset.</summary>
        internal static void Reset()
        {
            InitState(0);
        }

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value => rng.Next(0x1000001) / (float)0x1000000;

        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (maxInclusive - minInclusive) * value;

        /// <summary>An int in [min, max), or min when they are equal.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive > minInclusive)
            {
                return minInclusive + rng.Next(maxExclusive - minInclusive);
            }
            // With min above max the result lies in (max, min], so it is never max either.
            return minInclusive - rng.Next(minInclusive - maxExclusive);
        }

        /// <summary>A point drawn uniformly on the sphere of radius 1.</summary>
        public static Vector3 onUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    float sq = v.sqrMagnitude;
                    if (sq > 1e-4f && sq <= 1)
                    {
                        return v / Mathf.Sqrt(sq);
                    }
                }
            }
        }
    }
}
