// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour, coroutines and yield instructions
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go?.name; set => go.name = value; }
        public string tag => go.tag;
        public bool CompareTag(string t) => go.tag == t;

        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);
        public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, null, options);

        public Collider collider => GetComponent<Collider>();
        public Renderer renderer => GetComponent<Renderer>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Camera camera => GetComponent<Camera>();
    }

    public class Behaviour : Component
    {
        internal bool enabled_ = true;
        public bool enabled
        {
            get => enabled_;
            set { if (enabled_ == value) return; enabled_ = value; if (this is MonoBehaviour b) b.Refresh(); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;

        // Sends Awake / OnEnable / OnDisable as the object's active and enabled state now requires.
        internal void Refresh()
        {
            if (Host.deferring > 0) return;
            bool active = !destroyed && go.activeInHierarchy;
            if (active && !awoken) { awoken = true; Host.Call(this, "Awake"); active = !destroyed && go.activeInHierarchy; }
            bool on = active && enabled_;
            if (on && !onEnabled) { onEnabled = true; Host.Call(this, "OnEnable"); }
            else if (!on && onEnabled) { onEnabled = false; Host.Call(this, "OnDisable"); }
            if (!active) StopAllCoroutines();
        }

        public static void print(object message) => Debug.Log(message);

        public void Invoke(string methodName, float time) =>
            Host.invokes.Add(new Host.Invocation { target = this, method = methodName, at = Time.time + time, frame = Time.frameCount });

        public Coroutine StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Invoke(this, methodName, null, false), methodName);
        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (go == null || !go.activeInHierarchy)
            {
                Debug.LogWarning("StartCoroutine on inactive object " + name);
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine, method = methodName };
            Host.routines.Add(c);
            Host.Resume(c);
            return c;
        }
        public void StopCoroutine(string methodName) { foreach (var c in Host.routines.Where(c => c.owner == (object)this && c.method == methodName)) c.done = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in Host.routines.Where(c => c.owner == (object)this && c.routine == routine)) c.done = true; }
        public void StopAllCoroutines() { foreach (var c in Host.routines.Where(c => c.owner == (object)this)) c.done = true; }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;
    }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
}
