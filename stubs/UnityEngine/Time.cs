// Stand-in for the Unity engine (UnityEngine): Time, the game clock advanced by EngineHost.Step.
namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, unscaledD, levelLoadTime;
        static float deltaValue, unscaledDeltaValue;
        static int frames;

        public static float time { get { return (float)timeD; } }
        public static float deltaTime { get { return deltaValue; } }
        public static float unscaledTime { get { return (float)unscaledD; } }
        public static float unscaledDeltaTime { get { return unscaledDeltaValue; } }
        public static float timeSinceLevelLoad { get { return (float)(timeD - levelLoadTime); } }
        // The host's clock: the sum of the unscaled frame times stepped so far.
        public static float realtimeSinceStartup { get { return (float)unscaledD; } }
        public static int frameCount { get { return frames; } }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        internal static void Advance(float dt)
        {
            frames++;
            unscaledDeltaValue = dt;
            unscaledD += dt;
            deltaValue = dt * timeScale;
            timeD += deltaValue;
        }

        internal static void ResetClock()
        {
            timeD = unscaledD = levelLoadTime = 0;
            deltaValue = unscaledDeltaValue = 0f;
            frames = 0;
            timeScale = 1f;
        }
    }
}
