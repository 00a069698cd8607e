// Stand-in for UnityEngine.QualitySettings (Unity engine): rendering settings, kept but nothing is rendered.
namespace UnityEngine
{
    public static class QualitySettings
    {
        public static int maxQueuedFrames { get; set; }

        public static int vSyncCount { get; set; }

        public static int antiAliasing { get; set; }
    }
}
