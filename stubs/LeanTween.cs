/*
 * Stand-in for the LeanTween tweening asset (LeanTween, LTDescr, LeanTweenType). Tweens run on the
 * stand-in player loop: each frame a tween waits out its delay, takes its start value from the
 * object, moves it toward the target with its ease, calls OnUpdate, and calls OnComplete when done.
 * Tweens use scaled time unless setUseEstimatedTime(true) is asked for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only these eases exist here. LeanTween's own enum has many more, such as the cubic, back and
/// bounce eases.
/// </summary>
public enum LeanTweenType { notUsed, linear, easeOutQuad, easeInQuad, easeInOutQuad, easeInOutSine, easeOutQuart, easeInQuart, easeOutElastic }

public class LTDescr
{
    internal GameObject target;
    internal float time, delay, passed;
    internal bool started, estimated, pingPong, done;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Func<Vector3> getFrom;
    internal Action<Vector3> apply;
    internal Vector3 from, to;
    internal Action onComplete;
    internal Action<float> onUpdate;

    public LTDescr setDelay(float value) { delay = value; return this; }
    public LTDescr setEase(LeanTweenType value) { ease = value; return this; }
    public LTDescr setOnComplete(Action value) { onComplete = value; return this; }
    public LTDescr setOnUpdate(Action<float> value) { onUpdate = value; return this; }
    public LTDescr setUseEstimatedTime(bool value) { estimated = value; return this; }
    public LTDescr setLoopPingPong() { pingPong = true; return this; }
    public int uniqueId { get; } = ++count;
    static int count;

    internal void Step()
    {
        if (done) return;
        if (target is object && !target) { done = true; return; }
        float dt = estimated ? Time.unscaledDeltaTime : Time.deltaTime;
        if (delay > 0)
        {
            delay -= dt;
            if (delay > 0) return;
            dt = -delay;
        }
        if (!started) { started = true; if (getFrom != null) from = getFrom(); }
        passed += dt;
        float t = time <= 0 ? 1 : Mathf.Clamp01(passed / time);
        if (pingPong)
        {
            float cycle = time <= 0 ? 0 : passed / time;
            t = ((int)cycle % 2 == 0) ? cycle - (int)cycle : 1 - (cycle - (int)cycle);
        }
        float e = LeanTween.Ease(ease, t);
        var v = from + (to - from) * e;
        apply?.Invoke(v);
        onUpdate?.Invoke(v.x);
        if (!pingPong && t >= 1)
        {
            done = true;
            if (onComplete != null) onComplete();
        }
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    internal static void Reset() { tweens.Clear(); }

    /// <summary>Tweens still running on the object.</summary>
    public static int Count(GameObject go) => tweens.Count(t => !t.done && t.target == go);

    /// <summary>
    /// Engine.Step calls this once a frame, after coroutines and before LateUpdate. LeanTween
    /// itself drives its tweens from an object it creates for that purpose.
    /// </summary>
    public static void Update()
    {
        foreach (var t in tweens.ToList())
        {
            if (t.done) continue;
            try { t.Step(); }
            catch (Exception e) { t.done = true; Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
        }
        tweens.RemoveAll(t => t.done);
    }

    internal static float Ease(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeOutQuad: return 1 - (1 - t) * (1 - t);
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - (float)Math.Pow(-2 * t + 2, 2) / 2;
            case LeanTweenType.easeInOutSine: return -((float)Math.Cos(Math.PI * t) - 1) / 2;
            case LeanTweenType.easeOutQuart: return 1 - (float)Math.Pow(1 - t, 4);
            case LeanTweenType.easeInQuart: return t * t * t * t;
            case LeanTweenType.easeOutElastic:
                if (t <= 0 || t >= 1) return t;
                return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
            default: return t;
        }
    }

    static LTDescr Add(GameObject target, float time, Func<Vector3> from, Vector3 to, Action<Vector3> apply)
    {
        var d = new LTDescr { target = target, time = time, getFrom = from, to = to, apply = apply };
        tweens.Add(d);
        return d;
    }

    static float Alpha(GameObject go)
    {
        var g = go.GetComponent<Graphic>();
        if (g != null) return g.color.a;
        var r = go.GetComponent<Renderer>();
        return r != null ? r.material.color.a : 1;
    }

    static void SetAlpha(GameObject go, float a)
    {
        var g = go.GetComponent<Graphic>();
        if (g != null) { var c = g.color; c.a = a; g.color = c; }
        var r = go.GetComponent<Renderer>();
        if (r != null) { var c = r.material.color; c.a = a; r.material.color = c; }
    }

    public static LTDescr value(GameObject go, float from, float to, float time) =>
        Add(go, time, () => new Vector3(from, 0, 0), new Vector3(to, 0, 0), null);

    public static LTDescr delayedCall(float delay, Action callback) =>
        Add(null, 0, null, Vector3.zero, null).setDelay(delay).setOnComplete(callback);

    public static LTDescr scale(GameObject go, Vector3 to, float time) =>
        Add(go, time, () => go.transform.localScale, to, v => go.transform.localScale = v);
    public static LTDescr scale(RectTransform rt, Vector3 to, float time) => scale(rt.gameObject, to, time);
    public static LTDescr scaleX(GameObject go, float to, float time) => Axis(go, time, to, 0, t => t.localScale, (t, v) => t.localScale = v);
    public static LTDescr scaleY(GameObject go, float to, float time) => Axis(go, time, to, 1, t => t.localScale, (t, v) => t.localScale = v);
    public static LTDescr scaleZ(GameObject go, float to, float time) => Axis(go, time, to, 2, t => t.localScale, (t, v) => t.localScale = v);
    public static LTDescr moveLocal(GameObject go, Vector3 to, float time) =>
        Add(go, time, () => go.transform.localPosition, to, v => go.transform.localPosition = v);
    public static LTDescr moveLocalY(GameObject go, float to, float time) => Axis(go, time, to, 1, t => t.localPosition, (t, v) => t.localPosition = v);
    public static LTDescr moveX(GameObject go, float to, float time) => Axis(go, time, to, 0, t => t.position, (t, v) => t.position = v);
    public static LTDescr moveZ(GameObject go, float to, float time) => Axis(go, time, to, 2, t => t.position, (t, v) => t.position = v);
    public static LTDescr move(RectTransform rt, Vector3 to, float time) =>
        Add(rt.gameObject, time, () => rt.anchoredPosition3D, to, v => rt.anchoredPosition3D = v);
    public static LTDescr rotateX(GameObject go, float to, float time) => Axis(go, time, to, 0, t => t.localEulerAngles, (t, v) => t.localEulerAngles = v);
    public static LTDescr rotateY(GameObject go, float to, float time) => Axis(go, time, to, 1, t => t.localEulerAngles, (t, v) => t.localEulerAngles = v);
    public static LTDescr alpha(GameObject go, float to, float time) =>
        Add(go, time, () => new Vector3(Alpha(go), 0, 0), new Vector3(to, 0, 0), v => SetAlpha(go, v.x));
    public static LTDescr alpha(RectTransform rt, float to, float time) => alpha(rt.gameObject, to, time);
    public static LTDescr textAlpha(RectTransform rt, float to, float time)
    {
        var text = rt.GetComponent<Text>();
        return Add(rt.gameObject, time, () => new Vector3(text.color.a, 0, 0), new Vector3(to, 0, 0), v => { var c = text.color; c.a = v.x; text.color = c; });
    }

    /// <summary>Tweens one axis of a vector property, leaving the other two as they are each frame.</summary>
    static LTDescr Axis(GameObject go, float time, float to, int axis, Func<Transform, Vector3> get, Action<Transform, Vector3> set)
    {
        Func<Vector3, float> pick = v => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        return Add(go, time, () => new Vector3(pick(get(go.transform)), 0, 0), new Vector3(to, 0, 0), v =>
        {
            var cur = get(go.transform);
            if (axis == 0) cur.x = v.x; else if (axis == 1) cur.y = v.x; else cur.z = v.x;
            set(go.transform, cur);
        });
    }

    public static void cancel(GameObject go)
    {
        foreach (var t in tweens) if (t.target == go) t.done = true;
    }

    public static void cancel(int uniqueId)
    {
        foreach (var t in tweens) if (t.uniqueId == uniqueId) t.done = true;
    }
}
