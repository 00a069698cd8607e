// Stand-in for admob.AdmobEvent (Admob plugin): the names of ad events.
namespace admob
{
    public class AdmobEvent
    {
        public const string onAdClosed = "onAdClosed";
    }
}
