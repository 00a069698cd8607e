// Stand-in for Unity's scene and prefab data (not Unity API): serialized fields that a recipe left null are filled with what a scene would hold, so recipes stay short.
// A field typed as a concrete component gets a new child object named after the field holding that component; a GameObject field gets a blank
// placeholder object (a prefab whose content we do not have: GetComponent<T>() on it or its clone adds a concrete T the first time); an asset
// field (Sprite, AudioClip, Texture2D, ...) gets a blank asset named after the field. Arrays, lists, interfaces and abstract types are left as set.
// Instantiate copies serialized fields the same way Unity does: references inside the copied tree point into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    internal static class Serialization
    {
        private const int MaxFillDepth = 4;
        private static readonly Dictionary<Type, List<FieldInfo>> FieldCache = new Dictionary<Type, List<FieldInfo>>();
        private static readonly Assembly Stubs = typeof(Object).Assembly;

        // Serialized fields: public or [SerializeField], not [NonSerialized], static or readonly; every writable field of a stand-in type (Unity's own data).
        private static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> fields;
            if (FieldCache.TryGetValue(type, out fields))
            {
                return fields;
            }
            fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                        && (t.Assembly == Stubs || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                    {
                        fields.Add(f);
                    }
                }
            }
            FieldCache[type] = fields;
            return fields;
        }

        internal static GameObject BlankObject(string name)
        {
            GameObject blank = new GameObject(name);
            Engine.MoveToScene(blank, null, true);
            blank.blank = true;
            return blank;
        }

        internal static void Fill(Component c)
        {
            if (c.destroyed || c.GetType().Assembly == Stubs || c.go.fillDepth >= MaxFillDepth)
            {
                return;
            }
            foreach (FieldInfo f in Fields(c.GetType()))
            {
                Type type = f.FieldType;
                if (f.DeclaringType.Assembly == Stubs || !typeof(Object).IsAssignableFrom(type) || type.IsAbstract || (Object)f.GetValue(c))
                {
                    continue;
                }
                Object value;
                if (typeof(Component).IsAssignableFrom(type))
                {
                    GameObject child = new GameObject(f.Name);
                    child.fillDepth = c.go.fillDepth + 1;
                    child.transform.SetParent(c.transform, false);
                    value = typeof(Transform).IsAssignableFrom(type) ? child.transform : child.AddComponent(type);
                }
                else if (type == typeof(GameObject))
                {
                    value = BlankObject(f.Name);
                }
                else
                {
                    value = (Object)Activator.CreateInstance(type, true);
                    value.name = f.Name;
                }
                f.SetValue(c, value);
            }
        }

        internal static void Copy(object original, object copy, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(original.GetType()))
            {
                if (Copyable(f.FieldType))
                {
                    f.SetValue(copy, CopyValue(f.GetValue(original), map, 0));
                }
            }
        }

        // The types Unity serializes; other fields keep what the fresh object's initialisers gave them.
        private static bool Copyable(Type type)
        {
            if (type.IsArray)
            {
                return Copyable(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Copyable(type.GetGenericArguments()[0]);
            }
            return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                || (type.IsClass && !type.IsAbstract && !typeof(Delegate).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false)
                    && !(type.Namespace ?? "").StartsWith("System"));
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            Object o = value as Object;
            if (o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                }
                return copy;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map, depth));
                }
                return copy;
            }
            if (depth >= 7)
            {
                return null;
            }
            Type type = value.GetType();
            object instance = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            foreach (FieldInfo f in Fields(type))
            {
                if (Copyable(f.FieldType))
                {
                    f.SetValue(instance, CopyValue(f.GetValue(value), map, depth + 1));
                }
            }
            return instance;
        }
    }
}
