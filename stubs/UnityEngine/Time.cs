// Stand-in for Unity's UnityEngine.Time: a fixed-step clock advanced by EngineLoop.Step.
namespace UnityEngine
{
    public static class Time
    {
        static double scaled, unscaled;

        public static float time { get { return (float)scaled; } }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// This counts only the steps taken, not wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)unscaled; } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            unscaled += step;
            deltaTime = step * timeScale;
            scaled += deltaTime;
            frameCount++;
        }
    }
}
