// Stand-in for UnityEngine.Space (Unity engine): the frame a transform turns in.
namespace UnityEngine
{
    public enum Space
    {
        Self
    }
}
