using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Small tween and timer helper. Scale tweens run on LeanTween; delayed calls and coroutines run
/// on one hidden object kept across scenes.
/// </summary>
public class RezTween
{
    // Set by the caller after the tween is made, so it is read only when the tween ends.
    public Action OnComplete;

    static Runner runner;

    public static RezTween ScaleFromTo(GameObject go, float time, float from, float to, string ease)
    {
        go.transform.localScale = new Vector3(from, from, from);
        return ScaleTo(go, time, to, ease);
    }

    public static RezTween ScaleTo(GameObject go, float time, float to, string ease)
    {
        RezTween tween = new RezTween();
        LTDescr descr = LeanTween.scale(go, new Vector3(to, to, to), time);
        // "ease:backIn" and "ease:backOut" map to LeanTween's back eases; "ease:spring" overshoots
        // like backOut; anything else stays linear.
        if (ease == "ease:backIn")
        {
            descr.setEaseInBack();
        }
        else if (ease == "ease:backOut" || ease == "ease:spring")
        {
            descr.setEaseOutBack();
        }
        descr.setOnComplete(() =>
        {
            if (tween.OnComplete != null)
            {
                tween.OnComplete();
            }
        });
        return tween;
    }

    public static void DelayedCall(float seconds, Action action)
    {
        StartCoroutine(Delay(seconds, action));
    }

    public static Coroutine StartCoroutine(IEnumerator routine)
    {
        return Host().StartCoroutine(routine);
    }

    static IEnumerator Delay(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        // A call aimed at a component destroyed in the meantime (its scene was left) is dropped,
        // as that component's own coroutines would be.
        UnityEngine.Object owner = action.Target as UnityEngine.Object;
        if (action.Target is UnityEngine.Object && owner == null)
        {
            yield break;
        }
        action();
    }

    // The hidden object may have been destroyed (the engine reset), so it is made again when
    // needed.
    static Runner Host()
    {
        if (runner == null)
        {
            GameObject go = new GameObject("RezTween");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<Runner>();
        }
        return runner;
    }

    class Runner : MonoBehaviour
    {
    }
}
