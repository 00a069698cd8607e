// Stand-in for UnityEngine.Time (Unity engine): game time, advanced by StandIn.Engine.Frame in fixed steps of 1/60 s.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime
        {
            get { return 1f / 60f; }
        }

        public static float unscaledDeltaTime
        {
            get { return deltaTime; }
        }
    }
}
