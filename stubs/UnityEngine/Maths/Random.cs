// Engine stand-in: a plain seeded random generator; the same seed gives the same sequence.
namespace UnityEngine
{
    public static class Random
    {
        private static int currentSeed;
        private static global::System.Random generator = new global::System.Random(0);

        public static int seed
        {
            get { return currentSeed; }
            set
            {
                currentSeed = value;
                generator = new global::System.Random(value);
            }
        }

        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }
}
