// Stand-in for UnityEngine.Advertisements.ShowOptions (Unity Ads): what to call when a shown video ends.
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }
}
