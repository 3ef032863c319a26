// Stand-in for the Unity engine: colliders as boxes, raycasts, trigger enter/exit, Rigidbody and WheelCollider values
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy && gameObject.InScene;
        internal Vector3[] Corners()
        {
            var c = new Vector3[8];
            for (int i = 0; i < 8; i++)
                c[i] = transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
            return c;
        }
        internal bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            var t = transform;
            Vector3 o = t.InverseTransformPoint(ray.origin), d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
            Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-9f) { if (o[i] < min[i] || o[i] > max[i]) return false; continue; }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                near = Mathf.Max(near, t1);
                far = Mathf.Min(far, t2);
            }
            if (near > far || near < 0 || near > maxDistance) return false;
            hit = new RaycastHit { point = ray.GetPoint(near), distance = near, collider = this };
            return true;
        }
    }
    public class BoxCollider : Collider { }

    public class WheelCollider : Collider
    {
        public float motorTorque { get; set; }
        public float rpm { get; set; }
        public bool isGrounded { get; set; } = true;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool freezeRotation { get; set; }
        public void AddForce(Vector3 force) { }
        public float angularDrag { get; set; } = 0.05f;
        Vector3 spin; // radians per second
        // A torque (inertia 1) turns a body that is not kinematic in the fixed steps; angularDrag slows it.
        public void AddRelativeTorque(float x, float y, float z)
        {
            if (!isKinematic) spin += transform.TransformDirection(new Vector3(x, y, z)) * Time.deltaTime;
        }
        internal void Turn(float dt)
        {
            if (isKinematic || spin == Vector3.zero) return;
            transform.rotation = Quaternion.AngleAxis(spin.magnitude * Mathf.Rad2Deg * dt, spin.normalized) * transform.rotation;
            spin *= Mathf.Clamp01(1 - angularDrag * dt);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { for (var t = collider?.transform; t != null; t = t.parent) if (t.GetComponent<Rigidbody>() != null) return t; return collider?.transform; } }
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        // Layers past Unity's built-in ones are numbered on first use.
        public static int NameToLayer(string name)
        {
            if (!names.Contains(name) && names.Count < 32) names.Add(name);
            return names.IndexOf(name);
        }
    }

    public static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            hitInfo = default;
            foreach (var c in Colliders())
                if (c.Raycast(ray, out var h, maxDistance) && (hitInfo.collider == null || h.distance < hitInfo.distance)) hitInfo = h;
            return hitInfo.collider != null;
        }

        static IEnumerable<Collider> Colliders() => Host.ActiveObjects().SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled && !(c is WheelCollider));

        // Separating-axis test of two boxes.
        static bool Overlap(Collider a, Vector3[] ca, Collider b, Vector3[] cb)
        {
            var axes = new List<Vector3> { a.transform.right, a.transform.up, a.transform.forward, b.transform.right, b.transform.up, b.transform.forward };
            for (int i = 0; i < 3; i++) for (int j = 3; j < 6; j++) axes.Add(Vector3.Cross(axes[i], axes[j]));
            foreach (var axis in axes)
            {
                if (axis.sqrMagnitude < 1e-10f) continue;
                float amin = ca.Min(p => Vector3.Dot(p, axis)), amax = ca.Max(p => Vector3.Dot(p, axis));
                float bmin = cb.Min(p => Vector3.Dot(p, axis)), bmax = cb.Max(p => Vector3.Dot(p, axis));
                if (amax < bmin || bmax < amin) return false;
            }
            return true;
        }

        internal static void Step()
        {
            foreach (var b in Host.ActiveObjects().SelectMany(g => g.GetComponents<Rigidbody>())) b.Turn(Time.deltaTime);
            var live = Colliders().ToArray();
            var corners = live.Select(c => c.Corners()).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                    if ((live[i].isTrigger || live[j].isTrigger) && live[i].gameObject != live[j].gameObject && Overlap(live[i], corners[i], live[j], corners[j]))
                        now.Add((live[i], live[j]));
            foreach (var p in now) Tell(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var p in touching.Where(p => !now.Contains(p)).ToArray()) Tell(p, "OnTriggerExit");
            touching.Clear();
            touching.UnionWith(now);
        }
        static void Tell((Collider a, Collider b) p, string message)
        {
            if (p.a.Live && p.b.Live) p.a.gameObject.SendMessage(message, p.b, SendMessageOptions.DontRequireReceiver);
            if (p.a.Live && p.b.Live) p.b.gameObject.SendMessage(message, p.a, SendMessageOptions.DontRequireReceiver);
        }
        internal static void Reset() => touching.Clear();
    }
}
