// Stand-in for UnityEngine.Advertisements.ShowResult (Unity Ads): how a shown video ended.
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}
