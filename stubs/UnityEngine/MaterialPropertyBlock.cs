// Stand-in for UnityEngine.MaterialPropertyBlock (Unity engine): shader values given to a renderer.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class MaterialPropertyBlock
    {
        internal readonly Dictionary<int, object> values = new Dictionary<int, object>();

        public void SetFloat(int nameID, float value)
        {
            values[nameID] = value;
        }

        public void SetColor(int nameID, Color value)
        {
            values[nameID] = value;
        }
    }
}
