// Stand-in for UnityEngine.TextMesh (Unity engine): text shown in the world.
namespace UnityEngine
{
    public sealed class TextMesh : Component
    {
        public string text { get; set; }
    }
}
