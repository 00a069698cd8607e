// Stand-in for UnityEngine.CircleCollider2D (Unity engine): a circle that can be hit.
namespace UnityEngine
{
    public sealed class CircleCollider2D : Collider2D
    {
        public CircleCollider2D()
        {
            radius = 0.5f;
        }

        public float radius { get; set; }

        internal override Vector2 boxSize
        {
            get { return new Vector2(radius * 2f, radius * 2f); }
        }
    }
}
