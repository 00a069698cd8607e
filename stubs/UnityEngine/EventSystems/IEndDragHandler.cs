// Stand-in for UnityEngine.EventSystems.IEndDragHandler (Unity UI): a component told OnEndDrag by StandIn.Pointer.
namespace UnityEngine.EventSystems
{
    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
