// Stand-in for UnityEngine.Events.UnityAction (Unity engine): a listener of a UnityEvent.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);
}
