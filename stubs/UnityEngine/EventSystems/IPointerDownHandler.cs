// Stand-in for UnityEngine.EventSystems.IPointerDownHandler (Unity UI): a component told OnPointerDown by StandIn.Pointer.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
