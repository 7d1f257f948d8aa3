// Stand-in for the Unity engine's services: time, input, camera, log, random, the phone's
// platform, screen, saved prefs, resources (blank art and sound), the network (WWW, answered
// from a folder) and the phone's Java classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// The value is fixed at one thirtieth of a second in this stub, while Unity measures the
        /// time the last frame actually took.
        /// </summary>
        public static float deltaTime => 1f / 30f;
    }

    public static class Input
    {
        static bool held, down, up;
        public static Vector3 mousePosition { get; set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        /// <summary>
        /// Only button 0 is tracked in this stub, so buttons 1 and 2 are always false, while Unity
        /// reports every mouse button.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;

        /// <summary>The host's pointer: a press or release counts for the next frame.</summary>
        public static void Press() { held = down = true; }
        public static void Release() { held = false; up = true; }
        internal static void EndFrame() { down = up = false; }
        internal static void Reset() { held = down = up = false; mousePosition = Vector3.zero; }
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.Objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
        /// <summary>
        /// The point is returned unchanged in this stub, while Unity projects it from screen pixels
        /// through the camera into the world.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Random
    {
        static System.Random random = int.TryParse(Environment.GetEnvironmentVariable("RANDOM_SEED"), out int seed) ? new System.Random(seed) : new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int RandomRange(int min, int max) => Range(min, max);
    }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static bool isMobilePlatform = true, isPlaying = true, isEditor;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// The link is only printed in this stub, while Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[url] " + url);

        internal static void Reset()
        {
            platform = RuntimePlatform.Android;
            isMobilePlatform = isPlaying = true;
            isEditor = false;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        }
    }

    public static class Screen
    {
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
    }

    /// <summary>Kept in the file that PLAYERPREFS_FILE names (default: a file in the user's home).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string p && p != ""
            ? p : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".chocolate-shop-prefs");

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (var line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // The whole file is rewritten on every set in this stub, while Unity writes prefs only
            // on Save or when the application quits.
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static void SetString(string key, string value) => Set(key, value);
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void DeleteAll() { Values.Clear(); File.Delete(FilePath); }

        /// <summary>Forgets what is in memory, so the next read sees the file as a new start would.</summary>
        internal static void Reload() => values = null;
    }

    /// <summary>Blank art or sound, standing in for an asset that is not here; remembers its path.</summary>
    public class Texture : Object
    {
        public string path;
    }

    public class Texture2D : Texture { }

    public class Sprite : Object
    {
        public string path;
    }

    public class AudioClip : Object
    {
        public string path;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Func<Object>> factories = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> built = new Dictionary<string, Object>();

        /// <summary>Registers an asset (e.g. a prefab) that the host builds in code the first time it is loaded.</summary>
        public static void Register(string path, Func<Object> build) => factories[path] = build;

        internal static void Reset() => built.Clear();

        public static T Load<T>(string path) where T : Object
        {
            if (factories.TryGetValue(path, out var build))
            {
                if (!built.TryGetValue(path, out var asset) || asset == null)
                    built[path] = asset = Engine.BuildAsset(build);
                return asset as T;
            }
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (name == "") return null;
            // Any path with a name gives a blank asset here, while Unity returns null when nothing
            // is at that path.
            if (typeof(T) == typeof(Sprite)) return new Sprite { name = name, path = path } as T;
            if (typeof(T) == typeof(Texture2D) || typeof(T) == typeof(Texture)) return new Texture2D { name = name, path = path } as T;
            if (typeof(T) == typeof(AudioClip)) return new AudioClip { name = name, path = path } as T;
            return null;
        }
    }

    /// <summary>The network: http://HOST/PATH?QUERY is answered from the file ROOT/HOST/PATH, ROOT
    /// being WWW_ROOT or the stubs/www folder found above the working or program folder.</summary>
    public class WWW
    {
        public string url, text, error;
        public Texture2D texture;
        /// <summary>
        /// The file is read at once in the constructor and isDone is always true in this stub,
        /// while Unity's WWW loads in the background.
        /// </summary>
        public bool isDone = true;

        public WWW(string url)
        {
            this.url = url;
            Console.WriteLine("[www] " + url);
            var uri = new Uri(url);
            string file = Path.Combine(Root, uri.Host, uri.AbsolutePath.TrimStart('/'));
            if (File.Exists(file))
            {
                text = File.ReadAllText(file);
                texture = new Texture2D { name = Path.GetFileNameWithoutExtension(file), path = url };
            }
            else
            {
                error = "404 Not Found";
                text = "";
            }
        }

        static string Root
        {
            get
            {
                if (Environment.GetEnvironmentVariable("WWW_ROOT") is string root && root != "") return root;
                foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                        if (Directory.Exists(Path.Combine(dir.FullName, "stubs", "www"))) return Path.Combine(dir.FullName, "stubs", "www");
                return Path.Combine("stubs", "www");
            }
        }
    }

    /// <summary>The phone's Java side: only the activity and its package manager; any other class throws as on a phone without it,
    /// and every class off Android.</summary>
    public class AndroidJavaObject
    {
        /// <summary>The apps installed on the phone (empty unless the host or a test adds some).</summary>
        public static List<string> installedPackages = new List<string>();
        protected string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            if (Application.platform != RuntimePlatform.Android)
                throw new Exception("AndroidJavaObject is not supported on " + Application.platform);
            if (className != "com.unity3d.player.UnityPlayer" && className != "activity" && className != "packageManager")
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            this.className = className;
        }

        public T GetStatic<T>(string field)
        {
            if (field == "currentActivity") return (T)(object)new AndroidJavaObject("activity");
            if (field == "GET_ACTIVITIES") return (T)(object)1;
            throw new Exception("java.lang.NoSuchFieldError: " + field);
        }

        public T Call<T>(string method, params object[] args)
        {
            if (method == "getPackageManager" || method == "getApplicationContext")
                return (T)(object)new AndroidJavaObject(method == "getPackageManager" ? "packageManager" : "activity");
            if (method == "getPackageInfo" && installedPackages.Contains((string)args[0]))
                return (T)(object)new AndroidJavaObject("packageManager");
            throw new Exception("android.content.pm.PackageManager$NameNotFoundException: " + method);
        }

        public void Call(string method, params object[] args) => throw new Exception("java.lang.NoSuchMethodError: " + method);
        public T CallStatic<T>(string method, params object[] args) => throw new Exception("java.lang.NoSuchMethodError: " + method);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
