// Stand-in for the Unity engine: Application, PlayerPrefs, Screen, Debug
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static void LoadLevel(string name) => Host.pendingScene = name;
        public static void LoadLevel(int index) => Host.pendingScene = Host.Scenes[index];
        public static void Quit() => Debug.Log("Application.Quit");
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        static T Get<T>(string key, T def) => prefs.TryGetValue(key, out var v) && v is T t ? t : def;
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception e)
        {
            Host.Errors.Add(e);
            Console.WriteLine("Exception: " + e);
        }
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }
}
