// Stand-in for UnityEngine.Mesh (Unity engine): vertices, UVs and triangles per submesh, kept but not drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        private readonly List<Vector3> _vertices = new List<Vector3>();
        private readonly Dictionary<int, List<Vector2>> _uvs = new Dictionary<int, List<Vector2>>();
        private readonly Dictionary<int, List<int>> _triangles = new Dictionary<int, List<int>>();

        public int subMeshCount { get; set; }

        public void Clear()
        {
            _vertices.Clear();
            _uvs.Clear();
            _triangles.Clear();
        }

        public void SetVertices(List<Vector3> vertices)
        {
            _vertices.Clear();
            _vertices.AddRange(vertices);
        }

        public void SetUVs(int channel, List<Vector2> uvs)
        {
            _uvs[channel] = new List<Vector2>(uvs);
        }

        public void SetTriangles(List<int> triangles, int submesh)
        {
            // Neither the submesh index nor the triangle indices are checked here, so any values
            // are kept; Unity rejects out-of-range ones with an error.
            _triangles[submesh] = new List<int>(triangles);
        }
    }
}
