// Stand-in for UnityEngine.Advertisements.Advertisement (Unity Ads, a service we cannot have): every video is ready and is watched to the end.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log(string.Format("Unity Ads: video '{0}' shown", placementId));
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(ShowResult.Finished);
            }
        }
    }
}
