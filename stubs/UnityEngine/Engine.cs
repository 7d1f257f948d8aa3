// Stand-in for the Unity engine's player loop, scene loading and Instantiate. Not the engine:
// the host program (or a test) registers scenes and calls Frame(); each frame runs Awake/Start,
// Update, coroutines, LateUpdate, then the frame's Destroys, then a pending scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool buildingAsset;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pendingScene;

        public static string CurrentScene { get; private set; }

        /// <summary>Registers the code that builds a scene's objects under the scene's name.</summary>
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Every live object, active or not, assets left out.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed && !o.asset).ToList();

        /// <summary>The first live object of that name, active or not.</summary>
        public static GameObject FindAny(string name) => Objects.FirstOrDefault(o => o.name == name);

        /// <summary>Forgets every object, coroutine and pending load, and puts the engine's state back as at start.</summary>
        public static void Reset()
        {
            foreach (var o in objects) { o.destroyed = true; foreach (var c in o.components) c.destroyed = true; }
            objects.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            pendingScene = null;
            CurrentScene = null;
            Time.time = 0;
            Input.Reset();
            Application.Reset();
            Resources.Reset();
            PlayerPrefs.Reload();
            Purchasing.UnityPurchasing.Reset();
            Heyzap.HeyzapAds.Reset();
            AndroidJavaObject.installedPackages.Clear();
        }

        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>Runs frames until the given time has passed.</summary>
        public static void Run(float seconds)
        {
            float end = Time.time + seconds;
            do Frame(); while (Time.time < end - 1e-4f);
        }

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            StartNewBehaviours();
            // No FixedUpdate pass exists here, while Unity sends FixedUpdate on its fixed timestep
            // ahead of Update.
            foreach (var b in LiveBehaviours().Where(b => b.started)) if (Runs(b)) b.Call("Update");
            foreach (var c in coroutines.ToList())
            {
                if (c.done || !coroutines.Contains(c)) continue;
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
                if (Ready(c)) Step(c);
                if (c.done) coroutines.Remove(c);
            }
            foreach (var b in LiveBehaviours().Where(b => b.started)) if (Runs(b)) b.Call("LateUpdate");
            FlushDestroys();
            if (pendingScene != null) LoadPending();
            Input.EndFrame();
        }

        static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static List<MonoBehaviour> LiveBehaviours() =>
            objects.Where(o => !o.destroyed && !o.asset).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed).ToList();

        static void StartNewBehaviours()
        {
            for (int round = 0; round < 10; round++)
            {
                var fresh = LiveBehaviours().Where(b => !b.started && b.gameObject.activeInHierarchy).ToList();
                if (fresh.Count == 0) return;
                // Awake waits for the next Frame and OnEnable is never sent, while Unity sends
                // both as soon as an active object or component is created.
                foreach (var b in fresh.Where(b => !b.awoken)) { b.awoken = true; b.Call("Awake"); }
                foreach (var b in fresh.Where(b => Runs(b) && !b.started)) { b.started = true; b.Call("Start"); }
            }
        }

        static bool Ready(Coroutine c)
        {
            switch (c.waitingOn)
            {
                case WaitForSeconds _: return Time.time >= c.resumeAt - 1e-4f;
                case WWW www: return www.isDone;
                case Coroutine inner: return inner.done;
                default: return true;
            }
        }

        internal static void Step(Coroutine c)
        {
            try { if (!c.routine.MoveNext()) { c.done = true; return; } }
            catch (Exception e) { Debug.LogError(e); c.done = true; return; }
            c.waitingOn = c.routine.Current;
            if (c.waitingOn is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
        }

        static void FlushDestroys()
        {
            var queue = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (var obj in queue)
            {
                if (obj is GameObject go) DestroyTree(go.transform);
                else if (obj is Component c && !(c is Transform)) { c.destroyed = true; c.gameObject.components.Remove(c); }
                else obj.destroyed = true;
            }
            objects.RemoveAll(o => o.destroyed);
        }

        /// <summary>
        /// No OnDisable or OnDestroy message is sent here, unlike Unity's Destroy.
        /// </summary>
        static void DestroyTree(Transform t)
        {
            t.parentTransform?.children.Remove(t);
            t.parentTransform = null;
            foreach (var child in t.children.ToList()) DestroyTree(child);
            t.gameObject.destroyed = true;
            foreach (var c in t.gameObject.components) c.destroyed = true;
            coroutines.RemoveAll(co => co.owner != null && co.owner.gameObject == t.gameObject);
        }

        static void LoadPending()
        {
            string name = pendingScene;
            pendingScene = null;
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (var o in objects.Where(o => !o.asset && !o.keep && o.transform.parent == null).ToList()) DestroyTree(o.transform);
            objects.RemoveAll(o => o.destroyed);
            CurrentScene = name;
            Console.WriteLine("[scene] " + name);
            build();
        }

        /// <summary>Builds an asset (a prefab): objects made inside are kept out of every scene.</summary>
        public static T BuildAsset<T>(Func<T> build)
        {
            bool was = buildingAsset;
            buildingAsset = true;
            try { return build(); } finally { buildingAsset = was; }
        }

        internal static Object Clone(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Any other Object comes back as the same instance, whereas Unity's Instantiate
            // returns a new copy of it.
            if (source == null) return original;
            var map = new Dictionary<Object, Object>();
            bool was = buildingAsset;
            buildingAsset = false;
            GameObject copy;
            try { copy = CopyTree(source.transform, map).gameObject; } finally { buildingAsset = was; }
            foreach (var pair in map) if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.SetActive(source.activeSelf);
            if (parent != null) copy.transform.SetParent(parent, false);
            return original is GameObject ? copy : map[original];
        }

        static Transform CopyTree(Transform t, Dictionary<Object, Object> map)
        {
            var go = new GameObject(t.gameObject.name, t.GetType());
            map[t.gameObject] = go;
            map[t] = go.transform;
            foreach (var c in t.gameObject.components.Skip(1)) map[c] = go.AddComponent(c.GetType());
            foreach (var child in t.children)
            {
                var copy = CopyTree(child, map);
                copy.parentTransform = go.transform;
                go.transform.children.Add(copy);
                copy.gameObject.SetActive(child.gameObject.activeSelf);
            }
            go.tag = t.gameObject.tag;
            return go.transform;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Object); type = type.BaseType)
            {
                bool engineType = type.Assembly == typeof(Engine).Assembly;
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return !ReferenceEquals(o, null) && map.TryGetValue(o, out var mapped) ? mapped : value;
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            // Lists and other reference fields stay shared with the original, while Unity's
            // Instantiate copies serializable lists and classes.
            return value;
        }
    }

    namespace SceneManagement
    {
        public static class SceneManager
        {
            public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
        }
    }
}
