// Stand-in for UnityEngine.NetworkReachability (Unity engine): whether the internet can be reached.
namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        /// <summary>
        /// Value 1 here; Unity gives it 2.
        /// </summary>
        ReachableViaLocalAreaNetwork
    }
}
