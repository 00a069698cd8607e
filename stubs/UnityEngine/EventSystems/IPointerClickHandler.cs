// Stand-in for UnityEngine.EventSystems.IPointerClickHandler (Unity UI): a component told OnPointerClick by StandIn.Pointer.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
