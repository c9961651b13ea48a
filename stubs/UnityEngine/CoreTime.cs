// Part of the engine stand-in (UnityEngine): Time, advanced by the frame loop: by the real time since the last frame
// (EngineHost.RunRealTime, as the engine does) or by a fixed 1/30 s a frame (EngineHost.Step/RunFrames).
namespace UnityEngine
{
    /// <summary>
    /// Frame and fixed-step clocks advance through BeginFrame, then NextFixedStep until it returns
    /// false, then EndFixedSteps; between those calls, time and deltaTime read the fixed clock.
    /// </summary>
    public static class Time
    {
        private static float s_Time;
        private static float s_DeltaTime;
        private static float s_UnscaledTime;
        private static float s_UnscaledDeltaTime;
        private static float s_FixedTime;
        private static float s_LevelLoadTime;
        private static int s_FrameCount;
        private static float s_TimeScale = 1f;
        private static float s_FixedDeltaTime = 0.02f;
        private static bool s_InFixedStep;

        internal static void Reset()
        {
            s_Time = 0f;
            s_DeltaTime = 0f;
            s_UnscaledTime = 0f;
            s_UnscaledDeltaTime = 0f;
            s_FixedTime = 0f;
            s_LevelLoadTime = 0f;
            s_FrameCount = 0;
            s_TimeScale = 1f;
            s_FixedDeltaTime = 0.02f;
            s_InFixedStep = false;
        }

        /// <summary>A new frame, realDelta seconds after the last one (deltaTime is capped at maximumDeltaTime, as in the engine).</summary>
        internal static void BeginFrame(float realDelta)
        {
            s_FrameCount++;
            s_UnscaledDeltaTime = realDelta;
            s_DeltaTime = System.Math.Min(realDelta, maximumDeltaTime) * s_TimeScale;
            s_Time += s_DeltaTime;
            s_UnscaledTime += realDelta;
        }

        /// <summary>True while another fixed step fits into the time that has passed (FixedUpdate runs then).</summary>
        internal static bool NextFixedStep()
        {
            if (s_FixedDeltaTime <= 0f || s_FixedTime + s_FixedDeltaTime > s_Time)
                return false;
            s_FixedTime += s_FixedDeltaTime;
            s_InFixedStep = true;
            return true;
        }

        internal static void EndFixedSteps()
        {
            s_InFixedStep = false;
        }

        internal static void LevelLoaded()
        {
            s_LevelLoadTime = s_Time;
        }

        public static float time
        {
            get { return s_InFixedStep ? s_FixedTime : s_Time; }
        }

        public static float deltaTime
        {
            get { return s_InFixedStep ? s_FixedDeltaTime : s_DeltaTime; }
        }

        public static float smoothDeltaTime
        {
            // This stub returns the last frame's delta as it is; Unity smooths it over recent
            // frames.
            get { return s_DeltaTime; }
        }

        public static float unscaledTime
        {
            get { return s_UnscaledTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return s_UnscaledDeltaTime; }
        }

        public static float realtimeSinceStartup
        {
            // This stub gives the summed frame deltas; Unity reads the real clock, which keeps
            // moving within a frame.
            get { return s_UnscaledTime; }
        }

        public static float timeSinceLevelLoad
        {
            get { return s_Time - s_LevelLoadTime; }
        }

        public static float fixedTime
        {
            get { return s_FixedTime; }
        }

        public static int frameCount
        {
            get { return s_FrameCount; }
        }

        public static int renderedFrameCount
        {
            get { return s_FrameCount; }
        }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = value; }
        }

        public static float maximumDeltaTime { get; set; } = 0.3333333f;

        /// <summary>
        /// This stub only stores it; in Unity a nonzero value makes each frame advance time by a
        /// fixed step.
        /// </summary>
        public static int captureFramerate { get; set; }
    }
}
