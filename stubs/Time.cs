/*
 * Stand-in for UnityEngine.Time: game time, scaled by timeScale, advanced by the frame loop.
 */
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount;
        internal static double now;

        public static float time => (float)now;

        /// <summary>
        /// 1/60 s times timeScale in a frame; fixedDeltaTime inside FixedUpdate.
        /// </summary>
        public static float deltaTime => Engine.inFixedStep ? fixedDeltaTime : Engine.FrameTime * timeScale;
    }
}
