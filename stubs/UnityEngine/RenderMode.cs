// Stand-in for UnityEngine.RenderMode (Unity engine): where a canvas is drawn.
namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceCamera
    }
}
