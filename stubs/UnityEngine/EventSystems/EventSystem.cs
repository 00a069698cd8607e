// Stand-in for UnityEngine.EventSystems.EventSystem (Unity UI): the sender of pointer events; here StandIn.Pointer sends them, so none is needed in a scene.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }
}
