// Stand-in for the LeanTween tween library (not served by a registry): a small replacement with
// the calls the scripts make. Each tween moves its value from where it is to the target over its
// time, frame by frame, then calls its completion; a zero time lands on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Vec = System.Numerics.Vector4;

public class LTDescr
{
    internal GameObject owner;
    internal Func<Vec> get;
    internal Action<Vec> set;
    internal Vec from, to;
    internal float time, passed;
    internal bool started, easeInBack, easeOutBack;
    internal Action onComplete;

    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setEaseInBack() { easeInBack = true; return this; }
    public LTDescr setEaseOutBack() { easeOutBack = true; return this; }

    /// <summary>Advances one frame; true when finished.</summary>
    internal bool Step(float dt)
    {
        if (owner == null) return true;
        if (!started) { from = get(); started = true; }
        else passed += dt;
        float t = time <= 0 ? 1 : Math.Min(1, passed / time);
        float u = t - 1;
        // When both back eases are set, in-back wins here whatever the call order, while LeanTween
        // keeps whichever setter ran last.
        float e = easeInBack ? t * t * (2.70158f * t - 1.70158f) : easeOutBack ? 1 + u * u * (2.70158f * u + 1.70158f) : t;
        set(from + (to - from) * e);
        if (t < 1) return false;
        onComplete?.Invoke();
        return true;
    }
}

public class LeanTween : MonoBehaviour
{
    static LeanTween runner;
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static readonly List<LTDescr> added = new List<LTDescr>();

    void Update()
    {
        tweens.AddRange(added);
        added.Clear();
        foreach (var t in tweens.ToList())
            if (t.Step(Time.deltaTime)) tweens.Remove(t);
    }

    static LTDescr Add(GameObject owner, Func<Vec> get, Action<Vec> set, Vec to, float time)
    {
        if (runner == null)
        {
            tweens.Clear();
            added.Clear();
            var go = new GameObject("~LeanTween");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<LeanTween>();
        }
        var d = new LTDescr { owner = owner, get = get, set = set, to = to, time = time };
        added.Add(d);
        return d;
    }

    static Vec V(Vector3 v) => new Vec(v.x, v.y, v.z, 0);
    static Vector3 V3(Vec v) => new Vector3(v.X, v.Y, v.Z);

    public static LTDescr moveLocal(GameObject go, Vector3 to, float time) =>
        Add(go, () => V(go.transform.localPosition), v => go.transform.localPosition = V3(v), V(to), time);

    public static LTDescr moveLocalX(GameObject go, float to, float time)
 =>
        Add(go, () => new Vec(go.transform.localPosition.x, 0, 0, 0),
            v => go.transform.localPosition = new Vector3(v.X, go.transform.localPosition.y, go.transform.localPosition.z), new Vec(to, 0, 0, 0), time);

    public static LTDescr moveLocalY(GameObject go, float to, float time) =>
        Add(go, () => new Vec(go.transform.localPosition.y, 0, 0, 0),
            v => go.transform.localPosition = new Vector3(go.transform.localPosition.x, v.X, go.transform.localPosition.z), new Vec(to, 0, 0, 0), time);

    public static LTDescr move(RectTransform rt, Vector3 to, float time) =>
        Add(rt.gameObject, () => V(rt.anchoredPosition), v => rt.anchoredPosition = V3(v), V(to), time);

    public static LTDescr scale(GameObject go, Vector3 to, float time) => scale(go.transform, to, time);
    public static LTDescr scale(RectTransform rt, Vector3 to, float time) => scale((Transform)rt, to, time);

    static LTDescr scale(Transform t, Vector3 to, float time) =>
        Add(t.gameObject, () => V(t.localScale), v => t.localScale = V3(v), V(to), time);

    public static LTDescr rotateZ(GameObject go, float to, float time) =>
        Add(go, () => new Vec(go.transform.localEulerAngles.z, 0, 0, 0),
            v => go.transform.localEulerAngles = new Vector3(go.transform.localEulerAngles.x, go.transform.localEulerAngles.y, v.X), new Vec(to, 0, 0, 0), time);

    /// <summary>Fades the sprites of the object and its children.</summary>
    public static LTDescr alpha(GameObject go, float to, float time)
    {
        var renderers = new List<SpriteRenderer>();
        Collect(go.transform, renderers);
        return Add(go, () => new Vec(renderers.Count > 0 ? renderers[0].color.a : 1, 0, 0, 0),
            v => { foreach (var r in renderers) r.color = new Color(r.color.r, r.color.g, r.color.b, v.X); }, new Vec(to, 0, 0, 0), time);
    }

    static void Collect(Transform t, List<SpriteRenderer> list)
    {
        var r = t.GetComponent<SpriteRenderer>();
        if (r != null) list.Add(r);
        for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), list);
    }

    /// <summary>Fades the UI graphic on the object.</summary>
    public static LTDescr alpha(RectTransform rt, float to, float time)
    {
        var g = rt.GetComponent<Graphic>();
        return Add(rt.gameObject, () => new Vec(g != null ? g.color.a : 1, 0, 0, 0),
            v => { if (g != null) g.color = new Color(g.color.r, g.color.g, g.color.b, v.X); }, new Vec(to, 0, 0, 0), time);
    }

    public static LTDescr color(RectTransform rt, Color to, float time)
    {
        var g = rt.GetComponent<Graphic>();
        return Add(rt.gameObject, () => g != null ? new Vec(g.color.r, g.color.g, g.color.b, g.color.a) : new Vec(to.r, to.g, to.b, to.a),
            v => { if (g != null) g.color = new Color(v.X, v.Y, v.Z, v.W); }, new Vec(to.r, to.g, to.b, to.a), time);
    }
}
