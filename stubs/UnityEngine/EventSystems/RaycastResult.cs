// Stand-in for UnityEngine.EventSystems.RaycastResult (Unity UI): what the pointer hit and where.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public Vector3 worldPosition;
    }
}
