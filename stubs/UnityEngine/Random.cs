// Stand-in for UnityEngine.Random: Range (an int max is exclusive, a float max inclusive) and value.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        /// <summary>A number from 0 to 1.</summary>
        public static float value
        {
            get { return (float)generator.NextDouble(); }
        }
    }
}
