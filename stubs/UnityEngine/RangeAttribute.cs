// Stand-in for UnityEngine.RangeAttribute (Unity engine): the range the editor allows for a number field (there is no editor here, so it is not kept).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
