// Stand-in for UnityEngine.Renderer (Unity engine): what draws an object; nothing is drawn here, but its state is kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Dictionary<int, object> _properties = new Dictionary<int, object>();

        public Renderer()
        {
            enabled = true;
        }

        public bool enabled { get; set; }

        // The world-space size of the drawn content, ignoring rotation.
        public Bounds bounds
        {
            get
            {
                Vector3 size = ContentSize;
                Vector3 scale = transform.lossyScale;
                Bounds bounds = new Bounds();
                bounds.size = new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z);
                return bounds;
            }
        }

        internal virtual Vector3 ContentSize
        {
            get { return Vector3.zero; }
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            _properties = new Dictionary<int, object>(properties.values);
        }
    }
}
