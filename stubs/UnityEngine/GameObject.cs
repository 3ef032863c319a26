// Stand-in for the Unity engine: GameObject
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf_ = true, keep, prefab;
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host.objects.Add(this);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour b) Host.behaviours.Add(b);
        }

        public GameObject gameObject => this;
        public bool activeSelf => activeSelf_;
        public bool activeInHierarchy => !destroyed && activeSelf_ && (transform.parent is Transform p ? p.gameObject.activeInHierarchy : !prefab);
        internal bool InScene => !destroyed && !transform.root.gameObject.prefab;
        public void SetActive(bool value)
        {
            if (activeSelf_ == value) return;
            activeSelf_ = value;
            Host.RefreshTree(this);
        }
        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour b) b.Refresh();
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var c in transform.children.ToArray()) foreach (var g in c.gameObject.Tree(includeInactive)) yield return g;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            bool found = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) found |= Host.Send(b, methodName, value, value != null);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("No receiver for SendMessage " + methodName + " on " + name);
        }

        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var root in Host.ActiveObjects().Where(g => g.transform.parent == null && g.name == parts[0]))
                    if (root.transform.Find(parts[1]) is Transform t && t.gameObject.activeInHierarchy) return t.gameObject;
                return null;
            }
            return Host.ActiveObjects().FirstOrDefault(g => g.name == name);
        }
        public static GameObject FindGameObjectWithTag(string tag) => Host.ActiveObjects().FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.ActiveObjects().Where(g => g.tag == tag).ToArray();

        public Collider collider => GetComponent<Collider>();
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Animation animation => GetComponent<Animation>();
    }
}
