// Stand-in for the engine's float helpers (see shared/engine.md).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, this stub exposes Deg2Rad only internally.
    /// </summary>
    public static class Mathf
    {
        public const float Rad2Deg = 180f / MathF.PI;
        internal const float Deg2Rad = MathF.PI / 180f;

        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

        public static float Atan2(float y, float x) => MathF.Atan2(y, x);

        internal static float Clamp01(float value) => value < 0 ? 0 : value > 1 ? 1 : value;
    }
}
