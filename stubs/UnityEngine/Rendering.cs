// Stand-in for the Unity engine: Camera, Renderer, Material, textures, TextMesh, Light (values only, nothing is drawn)
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public int cullingMask { get; set; } = -1;
        public static Camera main => (Camera)Object.FindObjectsOfType(typeof(Camera)).FirstOrDefault(c => ((Camera)c).CompareTag("MainCamera"));

        // Pinhole projection from the camera transform; z of a screen point is the depth in front of the camera.
        float Focal => Screen.height * 0.5f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float z = Mathf.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
            return new Vector3(Screen.width / 2f + l.x * Focal / z, Screen.height / 2f + l.y * Focal / z, l.z);
        }
        public Ray ScreenPointToRay(Vector3 s) =>
            new Ray(transform.position, transform.rotation * new Vector3(s.x - Screen.width / 2f, s.y - Screen.height / 2f, Focal));
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material() { }
        public Material(Material source) { name = source.name; colors = new Dictionary<string, Color>(source.colors); mainTextureOffset = source.mainTextureOffset; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Vector2 mainTextureOffset { get; set; }
        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : Color.white;
    }

    public class Renderer : Component
    {
        Material shared;
        [System.NonSerialized] bool own;
        public bool enabled { get; set; } = true;
        // Like Unity, the first read of material gives this renderer its own copy.
        public Material material
        {
            get { if (!own) { shared = shared == null ? new Material() : new Material(shared); own = true; } return shared; }
            set { shared = value; own = true; }
        }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class Light : Behaviour { public float intensity { get; set; } = 1f; }
}
