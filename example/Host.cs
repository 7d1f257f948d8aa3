// The host: plays the engine's part for the game's scripts. It registers the scenes and prefabs
// (built in code, as Unity's scene files are not here), loads Home, and runs one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>
    /// Set only after all eight register calls return, so if one throws, the next Start runs every
    /// register call again.
    /// </summary>
    static bool registered;

    /// <summary>
    /// Each of these is implemented by one scene part of Host, and only Start calls them.
    /// </summary>
    static partial void RegisterHome();
    static partial void RegisterReception();
    static partial void RegisterPantry();
    static partial void RegisterSparkle();
    static partial void RegisterFruit();
    static partial void RegisterCashier();
    static partial void RegisterMoreGames();
    static partial void RegisterAdDebug();

    /// <summary>Registers every scene and prefab with the engine (once), then loads Home.</summary>
    public static void Start()
    {
        // Registration runs on the first Start only, but Home is loaded again on every call.
        if (!registered)
        {
            RegisterHome();
            RegisterReception();
            RegisterPantry();
            RegisterSparkle();
            RegisterFruit();
            RegisterCashier();
            RegisterMoreGames();
            RegisterAdDebug();
            registered = true;
        }
        SceneManager.LoadScene("Home");
        // Two frames follow the load, as they do in the load command, so Start and "load Home" end
        // with the same calls.
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>Runs one command line; prints what happens, or one error line.</summary>
    public static void Execute(string line)
    {
        // Split keeps quoted text as one word, so a name with spaces can be given, as in tap
        // "popup panel". A first word starting with # makes the whole line a comment, and a blank
        // line gives no words.
        var words = Split(line);
        if (words.Count == 0 || words[0].StartsWith("#")) return;
        // Only three kinds of failure become one "error:" line: HostError, a missing word, and a
        // parse or conversion failure. A missing word shows up as ArgumentOutOfRangeException when
        // words[1] is read, so "load" alone prints "error: missing argument in: load". Any other
        // exception leaves Execute.
        try
        {
            switch (words[0])
            {
                case "load":
                    SceneManager.LoadScene(words[1]);
                    Engine.Frame();
                    Engine.Frame();
                    break;
                case "call":
                    Call(words[1], words[2], words.Count > 3 ? words[3] : null);
                    Engine.Frame();
                    break;
                case "tap":
                    // A frame runs only when Tap returns true; press and contact follow the same
                    // rule.
                    if (Tap(words[1])) Engine.Frame();
                    break;
                case "press":
                    if (Press(words[1])) Engine.Frame();
                    break;
                case "contact":
                    // Only a fourth word of exactly "end" passes true; any other fourth word
                    // passes false.
                    if (Contact(words[1], words[2], words.Count > 3 && words[3] == "end")) Engine.Frame();
                    break;
                case "mouse":
                    // The pointer moves before any press or release, so "mouse 1 2 down" presses
                    // at (1, 2). A fourth word other than down or up only moves, and one frame
                    // follows in every case.
                    Move(new Vector3(Num(words[1]), Num(words[2]), 0));
                    if (words.Count > 3 && words[3] == "down") Input.Press();
                    if (words.Count > 3 && words[3] == "up") Release();
                    Engine.Frame();
                    break;
                case "turn":
                    Screen.orientation = words[1] == "portrait" ? ScreenOrientation.Portrait
                        : words[1] == "landscape" ? ScreenOrientation.LandscapeLeft : throw new HostError("turn portrait or landscape, not " + words[1]);
                    Engine.Frame();
                    break;
                case "wait":
                    // The parsed number goes to Engine.Run unchanged, and no separate frame
                    // follows.
                    Engine.Run(Num(words[1]));
                    break;
                case "show":
                    // "Reg" lists the public static fields of Reg. Any other word goes through
                    // Find with activeOnly false, so inactive objects can be shown too.
                    Console.WriteLine(words[1] == "Reg" ? ShowStatics(typeof(Reg)) : Show(Find(words[1], false)));
                    break;
                default:
                    throw new HostError("unknown command " + words[0]);
            }
        }
        catch (HostError e) { Console.WriteLine("error: " + e.Message); }
        catch (ArgumentOutOfRangeException) { Console.WriteLine("error: missing argument in: " + line); }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException) { Console.WriteLine("error: bad argument in: " + line); }
    }

    /// <summary>
    /// Used for errors meant for the user; Execute prints its message after "error: ".
    /// </summary>
    class HostError : Exception { public HostError(string m) : base(m) { } }

    /// <summary>
    /// The invariant culture makes "1.5" parse the same on every machine; "1,5" throws
    /// FormatException, which Execute reports as a bad argument.
    /// </summary>
    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Walks the trimmed line: a quote toggles quoting and is dropped, and an unquoted space ends a
    /// word. Repeated spaces add no empty words, because any is false again after each word ends.
    /// </summary>
    static List<string> Split(string line)
    {
        var words = new List<string>();
        var word = new StringBuilder();
        bool quoted = false, any = false;
        foreach (char ch in line.Trim())
        {
            // Setting any on a quote lets "" produce an empty word. An unclosed quote runs to the
            // end of the line.
            if (ch == '"') { quoted = !quoted; any = true; }
            else if (ch == ' ' && !quoted) { if (any) words.Add(word.ToString()); word.Clear(); any = false; }
            else { word.Append(ch); any = true; }
        }
        // The last word is added only when something was read after the last space.
        if (any) words.Add(word.ToString());
        return words;
    }

    /// <summary>
    /// The named object: a name, or a path of names down the tree ("popup/English/check"); of
    /// several the newest active one, or with "#N" the Nth made.
    /// </summary>
    static GameObject Find(string name, bool activeOnly)
    {
        // A '#' at position 0 is not an index marker. For "coin#2", hash is 4, index is 2 and path
        // is "coin". For "a#x", TryParse fails and sets index to 0, so the whole "a#x" is looked
        // up as a name.
        int hash = name.LastIndexOf('#'), index = 0;
        string path = hash > 0 && int.TryParse(name.Substring(hash + 1), out index) ? name.Substring(0, hash) : name;
        var names = path.Split('/');
        // An object matches if its own name equals the whole path, so names that contain '/' still
        // match. It also matches if its chain of parents fits the names from last to first.
        var found = Engine.Objects.Where(o => o.name == path || Named(o.transform, names, names.Length - 1)).ToList();
        // With no index, active objects are preferred only when at least one exists; otherwise
        // inactive matches stay, so they can still be found.
        if (index == 0 && found.Any(o => o.activeInHierarchy)) found = found.Where(o => o.activeInHierarchy).ToList();
        // "#1" picks the first match and "#0" acts like no index. An index past the end gives
        // null, which leads to the error below.
        var go = index == 0 ? found.LastOrDefault() : found.ElementAtOrDefault(index - 1);
        if (go == null || (activeOnly && !go.activeInHierarchy)) throw new HostError("no " + (activeOnly ? "active " : "") + "object " + name);
        return go;
    }

    /// <summary>
    /// Compares t with names[i], then its parent with names[i-1], and stops after names[0]. The
    /// path need not reach the root: "English/check" matches any "check" whose parent is named
    /// "English".
    /// </summary>
    static bool Named(Transform t, string[] names, int i) => t != null && t.name == names[i] && (i == 0 || Named(t.parent, names, i - 1));

    /// <summary>An animation event: Type.Method of a script on the named active object that has the Animator.</summary>
    static void Call(string objectName, string target, string arg)
    {
        // Call needs an active object that carries an Animator.
        var go = Find(objectName, true);
        if (go.GetComponent<Animator>() == null) throw new HostError(objectName + " has no Animator, so no animation event reaches it");
        // Splitting at the last dot lets the type part contain dots, as in a namespaced
        // Ns.Type.Method.
        int dot = target.LastIndexOf('.');
        if (dot < 0) throw new HostError("expected Type.Method, got " + target);
        string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
        // The first component whose short or full type name matches is used.
        var component = go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == typeName || c.GetType().FullName == typeName)
            ?? throw new HostError("no component " + typeName + " on " + objectName);
        var methods = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(m => m.Name == methodName).ToList();
        // An overload is preferred when its parameter count fits whether an argument was given.
        // Otherwise the first method of that name is taken and checked below. If an argument is
        // given but only a parameterless method exists, args is empty and the argument is ignored.
        var method = methods.FirstOrDefault(m => m.GetParameters().Length == (arg == null ? 0 : 1)) ?? methods.FirstOrDefault()
            ?? throw new HostError("no method " + methodName + " on " + typeName);
        var parameters = method.GetParameters();
        // Only zero parameters, or one string, int or float parameter, are accepted.
        if (parameters.Length > 1 || parameters.Any(p => p.ParameterType != typeof(string) && p.ParameterType != typeof(int) && p.ParameterType != typeof(float)))
            throw new HostError(methodName + " takes what no animation event passes");
        if (parameters.Length == 1 && arg == null) throw new HostError("the method needs an argument of type " + parameters[0].ParameterType.Name);
        // Converts with the invariant culture: "3" becomes 3 for an int, while "2.5" for an int
        // throws FormatException, which Execute reports as a bad argument.
        var args = parameters.Select(p => System.Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        Safely(() => method.Invoke(component, args));
    }

    /// <summary>What the screen would show of an object.</summary>
    public static string Show(GameObject go)
    {
        // Builds one line: the name, the active state and the local transform, then a part for
        // each listed component the object actually has.
        var t = go.transform;
        var parts = new List<string> { go.name + ":", go.activeInHierarchy ? "active" : "inactive", "pos=" + t.localPosition, "scale=" + t.localScale };
        if (t is RectTransform rt) parts.Add("anchored=" + rt.anchoredPosition);
        // The rotation is listed only when it is nonzero, and "0.##" keeps at most two decimals,
        // so 45.5 prints as "45.5".
        if (t.localEulerAngles.z != 0) parts.Add("rotZ=" + t.localEulerAngles.z.ToString("0.##"));
        var sr = go.GetComponent<SpriteRenderer>();
        if (sr != null) parts.Add($"sprite={sr.sprite?.path ?? "none"} order={sr.sortingOrder} alpha={sr.color.a:0.##}");
        var image = go.GetComponent<Image>();
        if (image != null) parts.Add($"image={image.sprite?.path ?? "none"} alpha={image.color.a:0.##}");
        var raw = go.GetComponent<RawImage>();
        if (raw != null) parts.Add("texture=" + (raw.texture?.path ?? "none"));
        var anim = go.GetComponent<Animator>();
        if (anim != null) parts.Add("anim=" + (anim.state ?? "none"));
        var text = go.GetComponent<Text>();
        if (text != null) parts.Add("text=\"" + text.text + "\"");
        // The button counts as disabled when its component is off or not interactable.
        if (go.GetComponent<Button>() is Button button && !(button.enabled && button.interactable)) parts.Add("disabled");
        var collider = go.GetComponent<Collider2D>();
        if (collider != null) parts.Add("collider=" + (collider.enabled ? "on" : "off"));
        // Lists only direct children. "(off)" reads each child's own activeSelf, so a child that
        // is inactive only through a parent has no mark.
        if (t.childCount > 0)
            parts.Add("children=[" + string.Join(", ", Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).gameObject)
                .Select(c => c.name + (c.activeSelf ? "" : "(off)"))) + "]");
        return string.Join(" ", parts);
    }

    /// <summary>
    /// Lists public static fields only, not properties, and prints a null value as "null".
    /// </summary>
    static string ShowStatics(Type type) => "Reg: " + string.Join(" ", type.GetFields(BindingFlags.Static | BindingFlags.Public)
        .Select(f => f.Name + "=" + (f.GetValue(null) ?? "null")));
}
