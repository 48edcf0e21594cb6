// Stand-in for Unity's engine (UnityEngine): Time, advanced by a fixed step each frame of the engine loop.
namespace UnityEngine
{
    public static class Time
    {
        public const float FrameStep = 1f / 30f;
        internal static double s_time;
        internal static double s_unscaledTime;
        internal static double s_fixedTime;
        internal static double s_levelLoadTime;
        internal static bool s_inFixed;
        static float s_timeScale = 1f;

        public static float deltaTime
        {
            get { return s_inFixed ? fixedDeltaTime : FrameStep * s_timeScale; }
        }

        public static float smoothDeltaTime
        {
            get { return deltaTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return FrameStep; }
        }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float fixedUnscaledDeltaTime
        {
            get { return fixedDeltaTime; }
        }

        public static float maximumDeltaTime { get; set; } = 0.3333333f;

        public static float time
        {
            get { return (float)(s_inFixed ? s_fixedTime : s_time); }
        }

        public static float fixedTime
        {
            get { return (float)s_fixedTime; }
        }

        public static float unscaledTime
        {
            get { return (float)s_unscaledTime; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)s_unscaledTime; }
        }

        public static float timeSinceLevelLoad
        {
            get { return (float)(s_time - s_levelLoadTime); }
        }

        public static int frameCount { get; internal set; }

        public static int renderedFrameCount
        {
            get { return frameCount; }
        }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value < 0f ? 0f : value; }
        }

        public static int captureFramerate { get; set; }

        internal static void Reset()
        {
            s_time = 0;
            s_unscaledTime = 0;
            s_fixedTime = 0;
            s_levelLoadTime = 0;
            s_inFixed = false;
            s_timeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }

        internal static void Advance()
        {
            frameCount++;
            s_time += FrameStep * s_timeScale;
            s_unscaledTime += FrameStep;
        }
    }
}
