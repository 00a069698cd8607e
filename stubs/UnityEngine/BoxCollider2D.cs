// Stand-in for UnityEngine.BoxCollider2D (Unity engine): a rectangle that can be hit, as the host's scenes place it.
namespace UnityEngine
{
    public sealed class BoxCollider2D : Collider2D
    {
        public BoxCollider2D()
        {
            size = new Vector2(1f, 1f);
        }

        public Vector2 size { get; set; }

        internal override Vector2 boxSize
        {
            get { return size; }
        }
    }
}
