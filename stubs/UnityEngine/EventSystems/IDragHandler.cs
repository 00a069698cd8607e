// Stand-in for UnityEngine.EventSystems.IDragHandler (Unity UI): a component told OnDrag by StandIn.Pointer.
namespace UnityEngine.EventSystems
{
    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
