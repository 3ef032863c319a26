// Stand-in for the object pool plug-in: pools of inactive clones of a prefab, grown on demand
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    static readonly Dictionary<Object, List<Object>> pools = new Dictionary<Object, List<Object>>();

    static ObjectPool() { Host.OnReset += pools.Clear; }

    internal static GameObject Go(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

    static Object Clone(Object prefab, List<Object> pool)
    {
        var c = Object.Instantiate(prefab);
        Go(c).SetActive(false);
        pool.Add(c);
        return c;
    }

    static List<Object> Pool(Object prefab)
    {
        List<Object> pool;
        if (!pools.TryGetValue(prefab, out pool)) pools[prefab] = pool = new List<Object>();
        pool.RemoveAll(o => o == null);
        return pool;
    }

    public static void CreatePool<T>(T prefab, int initialSize) where T : Object
    {
        var pool = Pool(prefab);
        while (pool.Count < initialSize) Clone(prefab, pool);
    }

    // A free clone (an inactive one: the game deactivates what it is done with) or a new one.
    internal static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Object
    {
        var pool = Pool(prefab);
        var obj = pool.Find(o => !Go(o).activeSelf) ?? Clone(prefab, pool);
        var go = Go(obj);
        go.transform.position = position;
        go.transform.rotation = rotation;
        go.SetActive(true);
        return (T)obj;
    }
}

public static class ObjectPoolExtensions
{
    public static void CreatePool<T>(this T prefab) where T : Object { ObjectPool.CreatePool(prefab, 0); }

    public static T Spawn<T>(this T prefab, Vector3 position, Quaternion rotation) where T : Object
    {
        return ObjectPool.Spawn(prefab, position, rotation);
    }

    public static T Spawn<T>(this T prefab, Vector3 position) where T : Object
    {
        return ObjectPool.Spawn(prefab, position, ObjectPool.Go(prefab).transform.rotation);
    }
}
