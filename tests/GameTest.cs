using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts from a fresh engine, empty prefs, the game's static state as first loaded, and the server stand-in.
public abstract class GameTest
{
    public static readonly GameServer Server = StartServer();
    static readonly List<(FieldInfo field, object value)> Statics = typeof(MainMenu).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, Copy(f.GetValue(null)))).ToList();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("CONTROLLER_URL", Server.Url);
        Host.Reset();
        foreach (var (field, value) in Statics) field.SetValue(null, Copy(value));
        Scenes.Use();
    }

    static GameServer StartServer()
    {
        var server = new GameServer(0);
        server.Start();
        return server;
    }

    // Arrays are cloned and plain objects made anew, so one test's changes don't reach the next.
    static object Copy(object v)
    {
        if (v is Array a) return a.Clone();
        if (v == null || v is string || v is Delegate || v is UnityEngine.Object || v.GetType().IsValueType) return v;
        return v.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
            ? Activator.CreateInstance(v.GetType(), true) : v;
    }

    // Loads the game from its start, as the host does, and runs a few frames.
    protected static void Start(string scene = "LoadingScene")
    {
        Host.LoadScene(scene);
        Host.Run(0.5f);
    }

    protected static void Run(params string[] commands)
    {
        foreach (var c in commands) Program.Run(c);
    }

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected static GameObject Obj(string name) => Host.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy)
        ?? Host.Objects.FirstOrDefault(o => o.name == name);

    protected static string Text(string name) => Obj(name).GetComponent<TextMesh>().text;
}
