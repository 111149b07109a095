// Stand-in for the Unity engine (UnityEngine): Time, the game clock advanced by EngineHost.Step.
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD;
        static float deltaValue;
        static int frames;
        internal static int frameCount { get { return frames; } }

        public static float time { get { return (float)timeD; } }
        public static float deltaTime { get { return deltaValue; } }
        public static float timeScale = 1f;

        /// <summary>
        /// Game time moves only when this is called, unlike Unity's per-frame clock.
        /// </summary>
        internal static void Advance(float dt)
        {
            frames++;
            deltaValue = dt * timeScale;
            timeD += deltaValue;
        }

        internal static void ResetClock()
        {
            timeD = 0;
            deltaValue = 0f;
            frames = 0;
            timeScale = 1f;
        }
    }
}
