// Stand-in for the Unity engine: Object (null semantics, Instantiate, Destroy, Find) and attributes
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }
        public override string ToString() => name + " (" + GetType().Name + ")";
        public override bool Equals(object o) => o is Object other ? ReferenceEquals(this, other) : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        public static Object Instantiate(Object original) => Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);

        static Object Clone(Object original, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("Instantiate: original is null");
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject go;
            Host.deferring++;
            try
            {
                go = CloneTree(src, map);
                go.name = src.name + "(Clone)";
                go.transform.position = pos ?? src.transform.position;
                go.transform.rotation = rot ?? src.transform.rotation;
                foreach (var p in map) if (p.Key is Component from && !(from is Transform)) Remap(from, (Component)p.Value, map);
            }
            finally { Host.deferring--; }
            Host.RefreshTree(go);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag };
            go.activeSelf_ = src.activeSelf;
            map[src] = go;
            Transform st = src.transform, t = go.transform;
            map[st] = t;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            foreach (var comp in src.components)
            {
                if (comp is Transform) continue;
                var copy = (Component)Activator.CreateInstance(comp.GetType(), true);
                go.Attach(copy);
                map[comp] = copy;
            }
            foreach (Transform child in st) CloneTree(child.gameObject, map).transform.SetParent(t, false);
            return go;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static void Remap(Component from, Component copy, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)copy).enabled_ = b.enabled_;
            var type = copy.GetType();
            if (!fieldCache.TryGetValue(type, out var fields))
            {
                var list = new List<FieldInfo>();
                for (var t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Copied(f.FieldType)));
                fieldCache[type] = fields = list.ToArray();
            }
            foreach (var f in fields) f.SetValue(copy, RemapValue(f.GetValue(from), map));
        }

        static bool Copied(Type t) =>
            t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray
            || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)
            || t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");

        static object RemapValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(RemapValue(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) copy.Add(RemapValue(e, map));
                return copy;
            }
            return v;
        }

        public static void Destroy(Object obj) { if (obj != null) Host.destroyQueue.Add(obj); }
        public static void DestroyObject(Object obj) => Destroy(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target is Component c ? c.gameObject : target as GameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in Host.ActiveObjects())
            {
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.components)
                    if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) found.Add(c);
            }
            return found.ToArray();
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
