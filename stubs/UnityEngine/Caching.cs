// Stand-in for UnityEngine.Caching (Unity engine): the download cache, always ready (downloads are read straight from the internet folder).
namespace UnityEngine
{
    public static class Caching
    {
        public static bool ready
        {
            get { return true; }
        }
    }
}
