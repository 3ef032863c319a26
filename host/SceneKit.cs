using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Plays the scene file's part: makes objects and fills the inspector fields the scripts read.
public static class Kit
{
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    static readonly Assembly Game = typeof(MainMenu).Assembly;

    public static GameObject Make(string name, UnityEngine.Object parent = null, string tag = null, params Type[] components)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.parent = parent is GameObject g ? g.transform : ((Component)parent).transform;
        foreach (var t in components) AddTo(go, t);
        return go;
    }

    public static T Add<T>(string name, UnityEngine.Object parent = null, string tag = null) where T : Component
    {
        return (T)AddTo(Make(name, parent, tag), typeof(T));
    }

    public static GameObject At(this GameObject go, float x, float y, float z)
    {
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    public static GameObject Off(this GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    public static Component AddTo(GameObject go, Type t)
    {
        if (t == typeof(Transform)) return go.transform;
        if (t.IsAbstract) t = t.Assembly.GetTypes().First(s => s.IsSubclassOf(t) && !s.IsAbstract);
        return go.GetComponent(t) ?? go.AddComponent(t);
    }

    // A blank material, as a renderer hands out.
    public static Material Material(string name)
    {
        return ((Renderer)AddTo(Make(name), typeof(Renderer))).material;
    }

    // Sets fields by name, private [SerializeField] ones too: Set(c, "field", value, "other", value2).
    public static T Set<T>(T c, params object[] pairs)
    {
        for (int i = 0; i < pairs.Length; i += 2)
            Field(c.GetType(), (string)pairs[i]).SetValue(c, pairs[i + 1]);
        return c;
    }

    // Copies the named fields of a into b's fields of the same names.
    public static void Share(object a, object b, params string[] names)
    {
        foreach (var n in names) Field(b.GetType(), n).SetValue(b, Field(a.GetType(), n).GetValue(a));
    }

    static FieldInfo Field(Type t, string name)
    {
        for (; t != null; t = t.BaseType)
        {
            var f = t.GetField(name, Fields);
            if (f != null) return f;
        }
        throw new ArgumentException(name);
    }

    // Fills the unset inspector references of c with new children named after the fields (under parent,
    // else c's object); arrays get n elements. Scripts of the game made here are filled in turn.
    public static T Fill<T>(T c, int n = 4, Component parent = null, params string[] skip) where T : Component
    {
        Fill(c, n, parent ?? c, skip, 2);
        return c;
    }

    static void Fill(Component c, int n, Component parent, string[] skip, int depth)
    {
        for (var t = c.GetType(); t != null && t.Assembly == Game; t = t.BaseType)
            foreach (var f in t.GetFields(Fields))
            {
                if (f.IsInitOnly || skip.Contains(f.Name) || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(NonSerializedAttribute)))
                    continue;
                var v = f.GetValue(c);
                var ft = f.FieldType;
                if (ft.IsArray)
                {
                    if (v != null && ((Array)v).Length > 0) continue;
                    var et = ft.GetElementType();
                    if (!Unity(et) && !et.IsValueType) continue;
                    var a = Array.CreateInstance(et, n);
                    if (Unity(et))
                        for (int i = 0; i < n; i++) a.SetValue(New(f.Name + i, et, parent, depth), i);
                    f.SetValue(c, a);
                }
                else if (Unity(ft) && (v == null || (UnityEngine.Object)v == null))
                    f.SetValue(c, New(f.Name, ft, parent, depth));
            }
    }

    static bool Unity(Type t)
    {
        return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
    }

    static object New(string name, Type t, Component parent, int depth)
    {
        var go = Make(name, parent);
        if (t == typeof(GameObject)) return go;
        var c = AddTo(go, t);
        if (depth > 0 && t.Assembly == Game) Fill(c, 6, c, new string[0], depth - 1);
        return c;
    }
}
