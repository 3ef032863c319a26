// Stand-in for LeanTween: real tweens of position, scale, rotation and values, advanced on every host frame
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutSine, easeInOutCubic, easeInOutExpo, easeInBack, easeOutBack, easeSpring }

public class LTDescr
{
    internal enum Kind { Position, LocalPosition, Scale, LocalRotation, Value }

    internal GameObject go;
    internal Kind kind;
    internal int axis = -1;             // -1 whole vector, 0 x, 1 y
    internal Vector3 from, to;
    internal bool started, done, pingPong, unscaled;
    internal float time, passed, delay;
    internal int loops;                 // legs left: 1 plays once, -1 forever
    internal LeanTweenType ease;
    internal Action<object> onComplete;
    internal Action<float, object> onUpdate;
    internal object onUpdateParam;

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setLoopPingPong() { pingPong = true; if (loops == 1) loops = -1; return this; }
    public LTDescr setLoopClamp() { pingPong = false; if (loops == 1) loops = -1; return this; }
    public LTDescr setLoopCount(int count) { loops = count; return this; }
    public LTDescr setDelay(float seconds) { delay = seconds; return this; }
    public LTDescr setUseEstimatedTime(bool useEstimatedTime) { unscaled = useEstimatedTime; return this; }
    public LTDescr setOnComplete(Action callback) { return setOnComplete(o => callback()); }
    public LTDescr setOnComplete(Action<object> callback) { onComplete = callback; return this; }
    public LTDescr setOnUpdateParam(object param) { onUpdateParam = param; return this; }

    Vector3 Get()
    {
        var t = go.transform;
        switch (kind)
        {
            case Kind.Position: return t.position;
            case Kind.LocalPosition: return t.localPosition;
            case Kind.Scale: return t.localScale;
            default: return t.localEulerAngles;
        }
    }

    void Set(Vector3 v)
    {
        if (kind == Kind.Value)
        {
            onUpdate(v.x, onUpdateParam);
            return;
        }
        if (axis >= 0)
        {
            var p = Get();
            if (axis == 0) p.x = v.x; else p.y = v.y;
            v = p;
        }
        var t = go.transform;
        switch (kind)
        {
            case Kind.Position: t.position = v; break;
            case Kind.LocalPosition: t.localPosition = v; break;
            case Kind.Scale: t.localScale = v; break;
            default: t.localEulerAngles = v; break;
        }
    }

    // Advances by dt seconds; true once the tween has finished.
    internal bool Advance(float dt)
    {
        if (delay > 0) { delay -= dt; if (delay > 0) return false; dt = -delay; delay = 0; }
        if (!started) { started = true; if (kind != Kind.Value) from = Get(); }
        passed += dt;
        if (passed < time) { Set(from + (to - from) * Ease(passed / time)); return false; }
        Set(to);
        if (loops > 0) loops--;
        if (loops == 0) return true;
        passed = 0;
        if (pingPong) { var f = from; from = to; to = f; }
        else Set(from);
        return false;
    }

    float Ease(float t)
    {
        const float s = 1.70158f;
        switch (ease)
        {
            case LeanTweenType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2);
            case LeanTweenType.easeInOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - Mathf.Pow(2 - 2 * t, 3) / 2;
            case LeanTweenType.easeInOutExpo: return t < 0.5f ? Mathf.Pow(2, 20 * t - 10) / 2 : 1 - Mathf.Pow(2, 10 - 20 * t) / 2;
            case LeanTweenType.easeInBack: return t * t * ((s + 1) * t - s);
            case LeanTweenType.easeOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
            case LeanTweenType.easeSpring: return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1 - t, 2.2f) + t) * (1 + 1.2f * (1 - t));
            default: return t;
        }
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween()
    {
        Host.OnFrame += Update;
        Host.OnReset += tweens.Clear;
    }

    static void Update(float dt)
    {
        foreach (var d in tweens.ToArray())
        {
            if (d.done) continue;
            if (d.go == null) { Stop(d); continue; }
            if (!d.Advance(d.unscaled ? dt : dt * Time.timeScale)) continue;
            Stop(d);
            d.onComplete?.Invoke(null);
        }
    }

    static void Stop(LTDescr d) { d.done = true; tweens.Remove(d); }

    static LTDescr Add(GameObject go, LTDescr.Kind kind, Vector3 to, float time, int axis = -1)
    {
        var d = new LTDescr { go = go, kind = kind, to = to, time = time, axis = axis, loops = 1 };
        tweens.Add(d);
        return d;
    }

    public static LTDescr move(GameObject go, Vector3 to, float time) { return Add(go, LTDescr.Kind.Position, to, time); }
    public static LTDescr moveX(GameObject go, float to, float time) { return Add(go, LTDescr.Kind.Position, new Vector3(to, to, to), time, 0); }
    public static LTDescr moveY(GameObject go, float to, float time) { return Add(go, LTDescr.Kind.Position, new Vector3(to, to, to), time, 1); }
    public static LTDescr moveLocal(GameObject go, Vector3 to, float time) { return Add(go, LTDescr.Kind.LocalPosition, to, time); }
    public static LTDescr moveLocalX(GameObject go, float to, float time) { return Add(go, LTDescr.Kind.LocalPosition, new Vector3(to, to, to), time, 0); }
    public static LTDescr moveLocalY(GameObject go, float to, float time) { return Add(go, LTDescr.Kind.LocalPosition, new Vector3(to, to, to), time, 1); }
    public static LTDescr scale(GameObject go, Vector3 to, float time) { return Add(go, LTDescr.Kind.Scale, to, time); }
    public static LTDescr rotateLocal(GameObject go, Vector3 to, float time) { return Add(go, LTDescr.Kind.LocalRotation, to, time); }

    public static LTDescr value(GameObject go, Action<float> callOnUpdate, float from, float to, float time)
    {
        return value(go, (v, param) => callOnUpdate(v), from, to, time);
    }

    public static LTDescr value(GameObject go, Action<float, object> callOnUpdate, float from, float to, float time)
    {
        var d = Add(go, LTDescr.Kind.Value, new Vector3(to, 0, 0), time);
        d.from = new Vector3(from, 0, 0);
        d.onUpdate = callOnUpdate;
        return d;
    }

    public static void cancel(GameObject go)
    {
        foreach (var d in tweens.ToArray())
            if (d.go == go) Stop(d);
    }
}
