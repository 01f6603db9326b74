// Stand-in for UnityEngine.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// The maximum is excluded.
        /// </summary>
        public static int Range(int min, int max) => random.Next(min, max);

        /// <summary>
        /// The maximum is included.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }
}
