// Not a stand-in: small number helpers shared by the package stand-ins (UI, tweens, audio, animator).
namespace UnityEngine.Internal
{
    internal static class PkgMath
    {
        public static float Clamp(float v, float min, float max)
        {
            return v < min ? min : (v > max ? max : v);
        }

        public static float Clamp01(float v)
        {
            return Clamp(v, 0f, 1f);
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp01(t);
        }

        public static float LerpUnclamped(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        public static float InverseLerp(float a, float b, float v)
        {
            return a == b ? 0f : Clamp01((v - a) / (b - a));
        }

        // Half to even, as the engine rounds.
        public static float Round(float v)
        {
            return (float)System.Math.Round(v);
        }
    }
}
