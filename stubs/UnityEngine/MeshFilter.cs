// Stand-in for UnityEngine.MeshFilter (Unity engine): holds the mesh that a MeshRenderer draws.
namespace UnityEngine
{
    public sealed class MeshFilter : Component
    {
        /// <summary>
        /// Here this is a plain property; Unity's mesh getter copies a shared mesh first.
        /// </summary>
        public Mesh mesh { get; set; }
    }
}
