// Stand-in for UnityEngine.Collider2D (Unity engine): a 2D shape that can be hit. The only physics here: when two active colliders, one of them
// a trigger, begin to overlap, OnTriggerEnter2D goes to the components of each (StandIn.Engine); a plain Collider2D is a point.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal readonly HashSet<Collider2D> touching = new HashSet<Collider2D>();

        public bool isTrigger { get; set; }

        internal virtual Vector2 boxSize
        {
            get { return Vector2.zero; }
        }

        // The shapes as axis-aligned boxes around their positions.
        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position;
            Vector3 b = other.transform.position;
            return Math.Abs(a.x - b.x) <= (boxSize.x + other.boxSize.x) / 2f && Math.Abs(a.y - b.y) <= (boxSize.y + other.boxSize.y) / 2f;
        }
    }
}
