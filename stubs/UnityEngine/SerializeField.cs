// Stand-in for UnityEngine.SerializeField (Unity engine): marks a private field that a scene or prefab fills (see StandIn.Serialization).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
