// Stand-in for UnityEngine.RectTransform (Unity engine): every object's transform here, since the stand-in lays nothing out.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
    }
}
