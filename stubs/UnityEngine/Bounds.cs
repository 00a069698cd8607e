// Stand-in for UnityEngine.Bounds (Unity engine): an axis-aligned box; only its size is asked for.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 size { get; set; }
    }
}
