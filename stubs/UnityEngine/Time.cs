// Stand-in for Unity's Time: simulated time, advanced by the host one frame at a time.
namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value; }
        }

        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt * scale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            // Grows only when the host advances a frame, unlike Unity, where it follows the real
            // clock.
            realtimeSinceStartup += dt;
        }

        internal static void Reset()
        {
            scale = 1f;
            time = deltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0f;
            frameCount = 0;
        }
    }
}
