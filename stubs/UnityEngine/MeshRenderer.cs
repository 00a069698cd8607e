// Stand-in for UnityEngine.MeshRenderer (Unity engine): draws the mesh of the object's MeshFilter.
namespace UnityEngine
{
    public sealed class MeshRenderer : Renderer
    {
    }
}
