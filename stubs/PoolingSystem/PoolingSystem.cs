// Stand-in for the Advanced Pooling System: InstantiateAPS(name) gives a pooled instance of the named prefab
using System;
using UnityEngine;

public class PoolingSystem : MonoBehaviour
{
    public static PoolingSystem Instance;
    public GameObject[] prefabs = new GameObject[0];

    void Awake() { Instance = this; }

    public GameObject InstantiateAPS(string itemName)
    {
        var prefab = Array.Find(prefabs, p => p.name == itemName);
        if (prefab == null) { Debug.LogError("PoolingSystem has no prefab named " + itemName); return null; }
        return prefab.Spawn(prefab.transform.position);
    }
}
