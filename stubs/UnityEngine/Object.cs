// Stand-in for UnityEngine.Object (Unity engine): names, Unity's null for destroyed objects, Instantiate, Destroy, DontDestroyOnLoad, FindObjectOfType.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string _name;
        internal bool destroyed;
        internal bool dying;

        public string name
        {
            get
            {
                Component component = this as Component;
                return component != null && component.go != null ? component.go.name : _name;
            }
            set
            {
                Component component = this as Component;
                if (component != null && component.go != null)
                {
                    component.go.name = value;
                }
                else
                {
                    _name = value;
                }
            }
        }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a;
            bool bNull = !b;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
            {
                return false;
            }
            return (Object)other == this;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (!original)
            {
                throw new System.ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject go = original as GameObject;
            Component component = original as Component;
            if (go == null && component == null)
            {
                // Other objects are copied field by field here, so their lists and arrays stay
                // shared with the original; Unity copies their serialized data instead.
                T copy = (T)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = StandIn.Engine.CloneTree(go ?? component.go);
            return (T)map[original];
        }

        public static void Destroy(Object o)
        {
            StandIn.Engine.QueueDestroy(o);
        }

        public static void DestroyImmediate(Object o)
        {
            StandIn.Engine.DestroyNow(o);
        }

        public static void DontDestroyOnLoad(Object o)
        {
            StandIn.Engine.DontDestroy(o);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            // The first match in StandIn.Engine.Objects() order is returned; Unity does not say
            // which of several matches it returns.
            foreach (GameObject go in StandIn.Engine.Objects())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component component in go.components)
                    {
                        T found = component as T;
                        if (found != null && !component.destroyed)
                        {
                            return found;
                        }
                    }
                }
            }
            return null;
        }
    }
}
