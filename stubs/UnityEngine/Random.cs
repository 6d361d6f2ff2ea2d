// Stand-in for the engine's random numbers (see shared/engine.md).
namespace UnityEngine
{
    public static class Random
    {
        internal static System.Random source = new System.Random();

        /// <summary>The maximum is excluded; a range with no room gives the minimum.</summary>
        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive <= minInclusive ? minInclusive : source.Next(minInclusive, maxExclusive);
    }
}
