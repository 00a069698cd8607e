// Stand-in for UnityEngine.EventSystems.IBeginDragHandler (Unity UI): a component told OnBeginDrag by StandIn.Pointer.
namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }
}
