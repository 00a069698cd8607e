// Stand-in for UnityEngine.Canvas (Unity engine): the root of a UI; nothing is drawn here.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }

        public Camera worldCamera { get; set; }
    }
}
