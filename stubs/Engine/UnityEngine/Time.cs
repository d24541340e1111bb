// Stand-in for UnityEngine.Time (engine clock): advanced only by EngineLoop, a fixed 1/60 s per frame.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time;
        internal static double s_UnscaledTime;
        internal static int s_FrameCount;

        private static float s_TimeScale = 1f;

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value; }
        }

        public static float unscaledTime { get { return (float)s_UnscaledTime; } }
        public static float deltaTime { get { return EngineLoop.FrameTime * timeScale; } }
        public static int frameCount { get { return s_FrameCount; } }
    }
}
