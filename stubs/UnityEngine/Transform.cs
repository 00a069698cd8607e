// Stand-in for UnityEngine.Transform (Unity engine): parent, children and local/world position, rotation and scale.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; }

        public Vector3 localScale { get; set; }

        internal Transform()
        {
            localRotation = new Quaternion(0f, 0f, 0f, 1f);
            localScale = Vector3.one;
        }

        public Transform parent
        {
            get { return _parent; }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + _parent.rotation * Scale(_parent.lossyScale, localPosition, false); }
            set { localPosition = _parent == null ? value : Scale(_parent.lossyScale, Inverse(_parent.rotation) * (value - _parent.position), true); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : Multiply(_parent.rotation, localRotation); }
            set { localRotation = _parent == null ? value : Multiply(Inverse(_parent.rotation), value); }
        }

        internal Vector3 lossyScale
        {
            // Scales multiply axis by axis here, whatever the rotation; Unity derives lossyScale
            // from the full matrix, so the two differ when a rotated parent has non-uniform scale.
            get { return _parent == null ? localScale : Scale(_parent.lossyScale, localScale, false); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
        }

        public Vector3 right
        {
            set { rotation = FromToRotation(Vector3.right, value); }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            if (_parent != null)
            {
                _parent.children.Remove(this);
            }
            _parent = p;
            if (p != null)
            {
                p.children.Add(this);
                StandIn.Engine.MoveToScene(go, p.go.scene, p.go.isAsset);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                localScale = p == null ? worldScale : Scale(p.lossyScale, worldScale, true);
            }
            StandIn.Engine.Refresh(go);
        }

        public void SetAsLastSibling()
        {
            // A root object keeps its place here; Unity also moves a root to the end of its
            // scene's root order.
            if (_parent != null)
            {
                _parent.children.Remove(this);
                _parent.children.Add(this);
            }
        }

        public void Rotate(float x, float y, float z)
        {
            Rotate(x, y, z, Space.Self);
        }

        public void Rotate(float x, float y, float z, Space relativeTo)
        {
            // relativeTo is ignored, so a Space.World rotation also turns about the local axes,
            // unlike Unity.
            localRotation = Multiply(localRotation, Quaternion.Euler(x, y, z));
        }

        public void Translate(float x, float y, float z)
        {
            position = position + rotation * new Vector3(x, y, z);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 f = (worldPosition - position).normalized;
            Vector3 r = Vector3.Cross(worldUp, f).normalized;
            Vector3 u = Vector3.Cross(f, r);
            float trace = r.x + u.y + f.z;
            float s;
            if (trace > 0f)
            {
                s = (float)Math.Sqrt(trace + 1f) * 2f;
                rotation = new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
            }
            else if (r.x > u.y && r.x > f.z)
            {
                s = (float)Math.Sqrt(1f + r.x - u.y - f.z) * 2f;
                rotation = new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            else if (u.y > f.z)
            {
                s = (float)Math.Sqrt(1f + u.y - r.x - f.z) * 2f;
                rotation = new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            else
            {
                s = (float)Math.Sqrt(1f + f.z - r.x - u.y) * 2f;
                rotation = new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, 0.25f * s, (r.y - u.x) / s);
            }
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return go;
            foreach (Transform child in children.ToArray())
            {
                foreach (GameObject descendant in child.Tree())
                {
                    yield return descendant;
                }
            }
        }

        private static Vector3 Scale(Vector3 scale, Vector3 v, bool divide)
        {
            return divide ? new Vector3(v.x / scale.x, v.y / scale.y, v.z / scale.z) : new Vector3(v.x * scale.x, v.y * scale.y, v.z * scale.z);
        }

        private static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        private static Quaternion Multiply(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        private static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        private static Quaternion FromToRotation(Vector3 from, Vector3 to)
        {
            Vector3 axis = Vector3.Cross(from, to);
            float w = (float)Math.Sqrt(Dot(from, from) * Dot(to, to)) + Dot(from, to);
            if (w < 1e-6f)
            {
                return new Quaternion(0f, 1f, 0f, 0f);
            }
            float length = (float)Math.Sqrt(Dot(axis, axis) + w * w);
            return new Quaternion(axis.x / length, axis.y / length, axis.z / length, w / length);
        }
    }
}
