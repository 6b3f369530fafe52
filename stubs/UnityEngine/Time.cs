// Stand-in of Unity's Time, written from the scripts' use (never from Unity's source).
namespace UnityEngine
{
    /// <summary>
    /// The clock of the frame loop. Inside FixedUpdate, deltaTime is fixedDeltaTime and time is fixedTime.
    /// </summary>
    public static class Time
    {
        internal static double s_Time;
        internal static double s_FixedTime;
        private static float s_DeltaTime = 0.02f;
        private static float s_UnscaledDeltaTime = 0.02f;
        private static float s_SmoothDeltaTime = 0.02f;

        public static float deltaTime => Engine.inFixedUpdate ? fixedDeltaTime : s_DeltaTime;
        public static float unscaledDeltaTime => s_UnscaledDeltaTime;
        public static float smoothDeltaTime => s_SmoothDeltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime => (float)s_FixedTime;
        public static float time => Engine.inFixedUpdate ? (float)s_FixedTime : (float)s_Time;
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; private set; }

        internal static void BeginFrame(float frameTime)
        {
            frameCount++;
            s_UnscaledDeltaTime = frameTime;
            // The frame time is used uncapped here, unlike Unity, which limits deltaTime to
            // Time.maximumDeltaTime.
            s_DeltaTime = frameTime * timeScale;
            s_Time += s_DeltaTime;
            s_SmoothDeltaTime += (s_DeltaTime - s_SmoothDeltaTime) * 0.2f;
        }

        internal static void Reset()
        {
            s_Time = s_FixedTime = 0;
            s_DeltaTime = s_UnscaledDeltaTime = s_SmoothDeltaTime = 0.02f;
            fixedDeltaTime = 0.02f;
            timeScale = 1;
            frameCount = 0;
        }
    }
}
