// Stand-in for UnityEngine.Random: seedable random numbers.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _random = new System.Random();

        /// <summary>
        /// Restarts the sequence from the given seed (the host or a test sets it for repeatable runs).
        /// </summary>
        public static void InitState(int seed)
        {
            _random = new System.Random(seed);
        }

        /// <summary>
        /// A whole number from min up to but not including max (min when max &lt;= min).
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : _random.Next(min, max);
        }

        /// <summary>
        /// A number from min to max, both included.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (float)_random.NextDouble() * (max - min);
        }
    }
}
