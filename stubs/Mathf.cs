/*
 * Stand-in for UnityEngine.Mathf: float maths as the engine defines it (Sign(0) is 1, Lerp clamps).
 */
using System;

namespace UnityEngine
{
    /// <summary>
    /// Clamp01 is built on Clamp and Lerp on Clamp01, so Lerp(0, 10, 2) gives 10.
    /// </summary>
    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public const float Deg2Rad = MathF.PI / 180f;
        public const float Rad2Deg = 180f / MathF.PI;

        public static float Abs(float f) => Math.Abs(f);

        public static float Sign(float f) => f >= 0f ? 1f : -1f;

        public static float Sqrt(float f) => MathF.Sqrt(f);

        public static float Sin(float f) => MathF.Sin(f);

        public static float Cos(float f) => MathF.Cos(f);

        public static float Acos(float f) => MathF.Acos(f);

        public static float Asin(float f) => MathF.Asin(f);

        public static float Atan2(float y, float x) => MathF.Atan2(y, x);

        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

        public static float Clamp01(float value) => Clamp(value, 0f, 1f);

        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
    }
}
