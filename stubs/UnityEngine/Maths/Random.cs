// Engine stand-in: a plain random generator whose whole state can be kept and put back; the same
// seed gives the same sequence.
namespace UnityEngine
{
    public static class Random
    {
        public struct State
        {
            internal ulong value;
        }

        public static State state;

        public static void InitState(int seed)
        {
            state.value = (uint)seed;
        }

        // One 64-bit linear congruential step; its top 24 bits make the fraction.
        public static float Range(float min, float max)
        {
            state.value = state.value * 6364136223846793005UL + 1442695040888963407UL;
            return min + (state.value >> 40) / 16777216f * (max - min);
        }
    }
}
