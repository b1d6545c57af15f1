// What the plug-ins' native side does when it answers later (a sign-in, a player closing an ad): the answer
// reaches the game on the main thread on a later frame, after the call that asked for it has returned.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class PluginCallbacks : MonoBehaviour
{
    static PluginCallbacks runner;
    readonly List<Action> queued = new List<Action>();

    /// <summary>Runs the answer in the Update of a hidden object kept across scenes.</summary>
    internal static void Later(Action answer)
    {
        if (!runner)
        {
            GameObject go = new GameObject("Plugin Callbacks");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<PluginCallbacks>();
        }
        runner.queued.Add(answer);
    }

    void Update()
    {
        Action[] now = queued.ToArray();
        queued.Clear();
        foreach (Action answer in now) answer();
    }
}
