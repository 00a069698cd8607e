// Stand-in for UnityEngine.EventSystems.IPointerUpHandler (Unity UI): a component told OnPointerUp by StandIn.Pointer.
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
