// Stand-in for UnityEngine.Screen (Unity engine): the phone's screen, a 1080 x 1920 portrait display of 440 dpi.
namespace UnityEngine
{
    public static class Screen
    {
        private const int DisplayWidth = 1080;
        private const int DisplayHeight = 1920;

        public static int width { get; private set; }

        public static int height { get; private set; }

        static Screen()
        {
            width = DisplayWidth;
            height = DisplayHeight;
        }

        public static float dpi
        {
            get { return 440f; }
        }

        public static Resolution currentResolution
        {
            get
            {
                Resolution display = new Resolution();
                display.width = DisplayWidth;
                display.height = DisplayHeight;
                return display;
            }
        }

        // The game renders at this size; the display keeps its own.
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
