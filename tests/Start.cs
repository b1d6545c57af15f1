using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What a new start of the game on a device has: the game's statics as a new process has them,
/// and the device's PlayerPrefs and cloud slots in a folder of the test's own.</summary>
public static class Start
{
    /// <summary>A new install: an empty folder for PlayerPrefs and the cloud slots.</summary>
    public static string Install()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_PREFS", Path.Combine(dir, "prefs.txt"));
        Environment.SetEnvironmentVariable("GAME_OFFLINE", null);
        UnityEngine.Random.seed = 1;
        Restart();
        return dir;
    }

    static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();

    static Start()
    {
        foreach (Type t in typeof(GameInit).Assembly.GetTypes())
        {
            if (t.IsGenericTypeDefinition) continue;
            RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) initial[f] = f.GetValue(null);
        }
    }

    static object Copy(object v)
    {
        if (v is Array) return ((Array)v).Clone();
        if (v is ICollection && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), v);
        return v;
    }

    /// <summary>The process ends and starts again: statics back to their initial values, prefs read anew.</summary>
    public static void Restart()
    {
        foreach (KeyValuePair<FieldInfo, object> f in initial) f.Key.SetValue(null, Copy(f.Value));
        PlayerPrefs.Reload();
        Engine.Reset();
    }
}
