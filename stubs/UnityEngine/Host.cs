// Stand-in for the Unity engine: the player loop (scene loading, frames, messages, coroutines, Invoke) driven by the host
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static List<string> Scenes = new List<string>();
        public static Action<string> SceneBuilder;
        public static event Action<float> OnFrame;
        public static event Action OnReset;
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static string pendingScene;
        internal static int deferring;
        const float Epsilon = 1e-4f; // float sums of frame times

        internal class Invocation { public MonoBehaviour target; public string method; public float at; public int frame; }

        public static IEnumerable<GameObject> Objects => objects.Where(g => g.InScene).ToArray();
        internal static IEnumerable<GameObject> ActiveObjects() => objects.Where(g => g.InScene && g.activeInHierarchy).ToArray();

        public static GameObject Prefab(GameObject go)
        {
            go.transform.SetParent(null, true);
            go.prefab = true;
            RefreshTree(go);
            return go;
        }

        public static void Build(Action build)
        {
            deferring++;
            try { build(); }
            finally { deferring--; }
            if (deferring == 0) foreach (var b in behaviours.ToArray()) b.Refresh();
        }

        public static void LoadScene(string name)
        {
            pendingScene = null;
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.keep && !g.prefab).ToArray()) DestroyNow(go);
            Application.loadedLevelName = name;
            Build(() => SceneBuilder?.Invoke(name));
        }

        public static void Step(float dt = 0.02f)
        {
            Time.frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in behaviours.ToArray())
                if (b.onEnabled && !b.started && !b.destroyed) { b.started = true; Call(b, "Start"); }
            if (Time.timeScale > 0)
            {
                ForEach("FixedUpdate");
                ResumeAll(c => c.wait is WaitForFixedUpdate);
                Physics.Step();
            }
            ForEach("Update");
            foreach (var i in invokes.ToArray())
                if (i.frame < Time.frameCount && i.at <= Time.time + Epsilon && invokes.Remove(i)) Invoke(i.target, i.method, null, false);
            ResumeAll(c => c.frame < Time.frameCount && (c.wait is WaitForSeconds && c.until <= Time.time + Epsilon
                || c.wait is WWW w && w.Finish() || c.wait is Coroutine n && n.done || !(c.wait is YieldInstruction || c.wait is WWW)));
            ForEach("LateUpdate");
            OnFrame?.Invoke(dt);
            ResumeAll(c => c.wait is WaitForEndOfFrame);
            foreach (var d in destroyQueue.ToArray()) { destroyQueue.Remove(d); DestroyNow(d); }
            Input.EndFrame();
            if (pendingScene != null) LoadScene(pendingScene);
        }

        public static void Run(float seconds, float dt = 0.02f)
        {
            for (float t = 0; t < seconds - dt * 0.5f; t += dt) Step(dt);
        }

        public static void Reset()
        {
            foreach (var go in objects.Where(g => g.transform.parent == null).ToArray()) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); destroyQueue.Clear(); Errors.Clear();
            pendingScene = null; deferring = 0;
            PlayerPrefs.DeleteAll();
            Time.Reset(); Input.Reset(); Physics.Reset(); Random.InitState(0);
            AudioListener.volume = 1;
            Application.loadedLevelName = "";
            OnReset?.Invoke();
        }

        static void ForEach(string message)
        {
            foreach (var b in behaviours.ToArray())
                if (b.onEnabled && b.started && !b.destroyed) Call(b, message);
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (var c in go.components.ToArray()) if (c is MonoBehaviour b) b.Refresh();
            foreach (var t in go.transform.children.ToArray()) RefreshTree(t.gameObject);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (var t in go.transform.children.ToArray()) DestroyNow(t.gameObject);
                foreach (var c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
                go.transform.SetParent(null, false);
                go.transform.destroyed = go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b)
                {
                    if (b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
                    if (b.awoken) Call(b, "OnDestroy");
                    b.StopAllCoroutines();
                    invokes.RemoveAll(i => i.target == (object)b);
                    behaviours.Remove(b);
                }
                c.go.components.Remove(c);
                c.destroyed = true;
            }
        }

        // Runs the coroutine to its next yield and records what it waits for.
        internal static void Resume(Coroutine c)
        {
            c.frame = Time.frameCount;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more)
            {
                c.done = true;
                foreach (var parent in routines.Where(r => r.wait == c && !r.done).ToArray()) Resume(parent);
                return;
            }
            c.wait = c.routine.Current;
            if (c.wait is WaitForSeconds w) c.until = Time.time + w.seconds;
            if (c.wait is IEnumerator nested) c.wait = c.owner.StartCoroutine(nested);
        }

        static void ResumeAll(Func<Coroutine, bool> ready)
        {
            routines.RemoveAll(c => c.done);
            foreach (var c in routines.ToArray())
                if (!c.done && ready(c)) Resume(c);
        }

        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static MethodInfo Find(Type type, string name, bool withArg)
        {
            if (!methods.TryGetValue((type, name), out var found))
            {
                var list = new List<MethodInfo>();
                for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
                methods[(type, name)] = found = list.ToArray();
            }
            return found.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0)) ?? found.FirstOrDefault();
        }

        internal static object Invoke(MonoBehaviour b, string name, object arg, bool withArg)
        {
            var m = Find(b.GetType(), name, withArg);
            if (m == null) return null;
            var ps = m.GetParameters();
            try
            {
                return m.Invoke(b, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
            }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); return null; }
        }

        internal static bool Send(MonoBehaviour b, string name, object arg, bool withArg)
        {
            if (Find(b.GetType(), name, withArg) == null) return false;
            var r = Invoke(b, name, arg, withArg);
            if (r is IEnumerator e) b.StartCoroutine(e);
            return true;
        }

        internal static void Call(MonoBehaviour b, string name) => Send(b, name, null, false);
    }
}
