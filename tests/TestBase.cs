// Each test starts from a reset engine, fresh game statics and an empty PlayerPrefs file, and
// captures what the game prints.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class TestBase : IDisposable
{
    static readonly Dictionary<FieldInfo, object> initial = typeof(Reg).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .ToDictionary(f => f, f => Copy(f.GetValue(null)));

    protected readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected TestBase()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "chocolate-shop-test-prefs"));
        Restart();
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
    }

    /// <summary>A new start of the game: engine and game statics reset, the PlayerPrefs file kept.</summary>
    protected static void Restart()
    {
        Engine.Reset();
        foreach (var pair in initial) pair.Key.SetValue(null, Copy(pair.Value));
        UnityEngine.Random.InitState(1);
    }

    static object Copy(object value)
    {
        if (!(value is Array a)) return value;
        var copy = (Array)a.Clone();
        for (int i = 0; i < copy.Length; i++) copy.SetValue(Copy(copy.GetValue(i)), i);
        return copy;
    }

    protected static void Run(params string[] lines) { foreach (var l in lines) Host.Execute(l); }

    protected static GameObject Find(string name) => Engine.FindAny(name);

    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    public void Dispose() => Console.SetOut(console);
}
