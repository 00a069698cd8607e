// Stand-in for UnityEngine.SkinnedMeshRenderer (Unity engine): draws a mesh bent by bones.
namespace UnityEngine
{
    public sealed class SkinnedMeshRenderer : Renderer
    {
    }
}
