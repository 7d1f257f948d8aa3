// The engine's input, as the host plays it: a touch lands only where a player's finger could land
// in Unity, and sends what the engine sends; a physics contact between two colliders; what a
// scene file wires to a world object's touches.
using System;
using System.Linq;
using System.Reflection;
using Lean.Touch;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZenveTec;

/// <summary>What a scene file wires to a world object's touches (an EventTrigger; with lean, Lean Touch's drag).</summary>
public class TouchEvents : MonoBehaviour
{
    public Action click, down, up;
    public bool lean;
}

/// <summary>What covers the screen while it is shown (a panel, a popup, a click blocker): it takes the touches on what lies under it.</summary>
public class Cover : MonoBehaviour { }

public static partial class Host
{
    static GameObject pressed;

    /// <summary>Wires a UI button's click, as the scene file does.</summary>
    public static GameObject OnClick(GameObject button, Action call)
    {
        button.GetComponent<Button>().onClick.AddListener(call);
        return button;
    }

    /// <summary>Wires a world object's tap, press and release; a lean object is dragged by Lean Touch.</summary>
    public static GameObject OnTouch(GameObject go, Action click = null, Action down = null, Action up = null, bool lean = false)
    {
        Set(go.AddComponent<TouchEvents>(), ("click", click), ("down", down), ("up", up), ("lean", lean));
        return go;
    }

    /// <summary>Why a finger can't land on the object, or null when it can.</summary>
    static string CantTouch(GameObject go)
    {
        if (!go.activeInHierarchy) return "is not shown";
        var cover = Engine.Objects.LastOrDefault(o => o.activeInHierarchy && o.GetComponent<Cover>() != null && Under(go.transform, o.transform));
        if (cover != null) return "is under " + cover.name;
        if (go.transform is RectTransform)
            return go.GetComponent<Button>() is Button b && !(b.enabled && b.interactable) ? "is a button that is off" : null;
        if (!(go.GetComponent<Collider2D>() is Collider2D c && c.enabled)) return "has no collider on";
        if (go.transform.lossyScale.x == 0 || go.transform.lossyScale.y == 0) return "has no size";
        if (go.GetComponent<TouchEvents>() is TouchEvents e && e.lean && !(go.GetComponent<LeanTranslateSmooth>() is LeanTranslateSmooth d && d.enabled))
            return "can't be dragged";
        return null;
    }

    /// <summary>
    /// Whether the cover is drawn over the object: not the cover, its children, or what comes after it under
    /// its parent; the kept MoreGamesManager's canvas is drawn over every scene's.
    /// </summary>
    static bool Under(Transform t, Transform cover)
    {
        if (t.root.GetComponent<MoreGamesManager>() != null && cover.root.GetComponent<MoreGamesManager>() == null) return false;
        for (; t != null; t = t.parent)
            if (t == cover || (t.parent != null && t.parent == cover.parent && Index(t) > Index(cover))) return false;
        return true;
    }

    static int Index(Transform t) => Enumerable.Range(0, t.parent.childCount).First(i => t.parent.GetChild(i) == t);

    /// <summary>A finger down on the object; it stays down until the pointer's release.</summary>
    static bool Press(string name)
    {
        var go = Find(name, false);
        string why = CantTouch(go);
        if (why != null) { Console.WriteLine("no touch: " + name + " " + why); return false; }
        if (pressed != null) Release();
        pressed = go;
        Input.mousePosition = go.transform.position;
        Input.Press();
        if (go.GetComponent<Collider2D>() != null) go.SendMessage("OnMouseDown");
        Safely(go.GetComponent<TouchEvents>()?.down);
        return true;
    }

    /// <summary>The pointer moves; a lean object held by the finger moves with it.</summary>
    static void Move(Vector3 position)
    {
        Input.mousePosition = position;
        if (pressed != null && pressed.GetComponent<TouchEvents>() is TouchEvents e && e.lean && pressed.GetComponent<LeanTranslateSmooth>() != null)
            pressed.transform.position = position;
    }

    /// <summary>The finger lifts: the held object gets the release, and the click when it is still there.</summary>
    static void Release(bool click = false)
    {
        var go = pressed;
        pressed = null;
        Input.Release();
        if (go == null) return;
        if (go.GetComponent<Collider2D>() != null) go.SendMessage("OnMouseUp");
        Safely(go.GetComponent<TouchEvents>()?.up);
        if (!click || go == null || CantTouch(go) != null) return;
        Safely(go.GetComponent<Button>() is Button b ? b.onClick.Invoke : (Action)null);
        foreach (var handler in go.GetComponents<IPointerClickHandler>()) Safely(() => handler.OnPointerClick(new PointerEventData()));
        Safely(go.GetComponent<TouchEvents>()?.click);
    }

    static bool Tap(string name)
    {
        if (!Press(name)) return false;
        Engine.Frame();
        Release(true);
        return true;
    }

    /// <summary>Two colliders touch (or, with end, part): each side's scripts get the physics message.</summary>
    static bool Contact(string first, string second, bool end)
    {
        GameObject a = Find(first, true), b = Find(second, true);
        if (!(a.GetComponent<Collider2D>() is Collider2D ca && ca.enabled && b.GetComponent<Collider2D>() is Collider2D cb && cb.enabled))
        {
            Console.WriteLine("no contact: " + first + " and " + second + " need a collider on each");
            return false;
        }
        bool trigger = ca.isTrigger || cb.isTrigger;
        string message = (trigger ? "OnTrigger" : "OnCollision") + (end ? "Exit2D" : "Enter2D");
        a.SendMessage(message, trigger ? (object)cb : new Collision2D(b));
        b.SendMessage(message, trigger ? (object)ca : new Collision2D(a));
        return true;
    }

    /// <summary>Runs a script's handler; what it throws is logged, as the engine does.</summary>
    static void Safely(Action call)
    {
        try { call?.Invoke(); }
        catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        catch (Exception e) when (!(e is HostError)) { Debug.LogError(e); }
    }
}
