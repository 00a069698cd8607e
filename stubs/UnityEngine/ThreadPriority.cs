// Stand-in for UnityEngine.ThreadPriority (Unity engine): the priority of background loading.
namespace UnityEngine
{
    public enum ThreadPriority
    {
        Low
    }
}
