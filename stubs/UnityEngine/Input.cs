// Stand-in for the Unity engine: Time, Input (set by the host) and KeyCode
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
        internal static void Reset() { time = deltaTime = 0; timeScale = 1; frameCount = 0; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }

        public static void SetKey(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }
        public static void SetMouseButton(int button, bool down) => SetKey(KeyCode.Mouse0 + button, down);
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        internal static void EndFrame() { before.Clear(); before.UnionWith(held); }
        internal static void Reset() { held.Clear(); before.Clear(); mousePosition = Vector3.zero; }
    }

    public enum KeyCode { Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow, A, D, P, F1, Mouse0 }
}
