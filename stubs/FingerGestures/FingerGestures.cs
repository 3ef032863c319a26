// Stand-in for FingerGestures: drag recognizers raise OnGesture when the host reports a drag
using System;
using System.Collections.Generic;
using UnityEngine;

public static class FingerGestures
{
    public enum SwipeDirection { None }

    internal static readonly List<DragRecognizer> dragRecognizers = new List<DragRecognizer>();

    static FingerGestures() { Host.OnReset += dragRecognizers.Clear; }

    // Host: a finger dragged by delta (pixels) this frame.
    public static void Drag(Vector2 delta)
    {
        foreach (var r in dragRecognizers.ToArray())
            if (r.enabled && r.gameObject.activeInHierarchy)
                r.Raise(new DragGesture { DeltaMove = delta });
    }
}

public class DragGesture
{
    public Vector2 DeltaMove;
}

public class GestureRecognizerTS<T> : MonoBehaviour
{
    public event Action<T> OnGesture;

    internal void Raise(T gesture) { OnGesture?.Invoke(gesture); }
}

public class DragRecognizer : GestureRecognizerTS<DragGesture>
{
    void OnEnable() { FingerGestures.dragRecognizers.Add(this); }
    void OnDisable() { FingerGestures.dragRecognizers.Remove(this); }
}
