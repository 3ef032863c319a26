// Stand-in for the Unity engine: Transform (hierarchy, local and world space)
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parent_;
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => parent_; set => SetParent(value, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parent_ || p != null && p.IsChildOf(this)) return;
            Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
            parent_?.children.Remove(this);
            parent_ = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                var ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (!destroyed && go != null) Host.RefreshTree(go);
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public Transform root { get { var t = this; while (t.parent_ != null) t = t.parent_; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
        public void DetachChildren() { foreach (var c in children.ToArray()) c.SetParent(null, true); }
        public bool IsChildOf(Transform p) { for (var t = this; t != null; t = t.parent_) if (t == p) return true; return false; }
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string path) => Find(path);

        public Vector3 position
        {
            get => parent_ == null ? localPosition : parent_.TransformPoint(localPosition);
            set => localPosition = parent_ == null ? value : parent_.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parent_ == null ? localRotation : parent_.rotation * localRotation;
            set => localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value;
        }
        public Vector3 lossyScale => parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale);
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p)
        {
            var v = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parent_ == null ? v : parent_.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var v = Quaternion.Inverse(localRotation) * ((parent_ == null ? p : parent_.InverseTransformPoint(p)) - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        public void Translate(Vector3 t, Space relativeTo) => position += relativeTo == Space.Self ? TransformDirection(t) : t;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
        public void Translate(float x, float y, float z, Space relativeTo) => Translate(new Vector3(x, y, z), relativeTo);
        public void Rotate(Vector3 euler) => localRotation *= Quaternion.Euler(euler);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
        }
    }
}
