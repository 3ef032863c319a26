// Stand-in for the Unity engine: Time, Input (set by the host) and KeyCode
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
        internal static void Reset() { time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0; timeScale = 1; frameCount = 0; }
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
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        internal static void EndFrame() { before.Clear(); before.UnionWith(held); }
        internal static void Reset() { held.Clear(); before.Clear(); mousePosition = Vector3.zero; }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete, UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, Menu, Mouse0 = 323, Mouse1, Mouse2
    }
}
