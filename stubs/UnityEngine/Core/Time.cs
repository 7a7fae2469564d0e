// Stand-in for UnityEngine.Time: the frame clock the host steps (1/60 s per frame, no time scale).
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }

        public static float unscaledTime
        {
            get { return time; }
        }

        public static float unscaledDeltaTime
        {
            get { return deltaTime; }
        }
    }
}
