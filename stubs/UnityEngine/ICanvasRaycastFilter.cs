// Stand-in for UnityEngine.ICanvasRaycastFilter (Unity engine): a UI element that decides which of its points the pointer hits.
namespace UnityEngine
{
    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}
