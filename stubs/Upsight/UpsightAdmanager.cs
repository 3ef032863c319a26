// Stand-in for the Upsight ad manager: logs each content request and keeps the last placements
using System.Collections.Generic;
using UnityEngine;

public class UpsightAdmanager : MonoBehaviour
{
    public static readonly List<string> Placements = new List<string>();   // last 20 placements requested

    static UpsightAdmanager() { Host.OnReset += Placements.Clear; }

    public void SendContentRequest(string placement)
    {
        Debug.Log("Upsight content request: " + placement);
        Placements.Add(placement);
        if (Placements.Count > 20) Placements.RemoveAt(0);
    }
}
