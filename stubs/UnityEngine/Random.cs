// Stand-in for UnityEngine.Random: random numbers from one generator (an int max is exclusive).
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        /// <summary>A float from min to max, both included.</summary>
        public static float Range(float min, float max)
        {
            return min + (float)generator.NextDouble() * (max - min);
        }

        /// <summary>A number from 0 to 1.</summary>
        public static float value
        {
            get { return (float)generator.NextDouble(); }
        }
    }
}
