using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Does the engine player's part, headless: registers the scene loader, runs frames, feeds typed input
/// and prints what the screen shows.
/// </summary>
public static class Host
{
    public const float FrameTime = 1f / 60f;
    public static TextWriter Out = Console.Out;

    /// <summary>Clears the engine and starts the game at the boot scene (index 0), as the player does.</summary>
    public static void Boot()
    {
        Engine.Reset();
        AudioSource.Log.Clear();
        Engine.SceneIndex = Scenes.IndexOf;
        Engine.SceneLoader = index =>
        {
            Out.WriteLine("== scene " + index + " \"" + Scenes.Names[index] + "\"");
            Scenes.Build(index);
        };
        Engine.LoadNow(0);
    }

    public static string Scene { get { return Scenes.Names[Application.loadedLevel]; } }

    /// <summary>Runs frames for that much game time (real time when the game is paused).</summary>
    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds && !Engine.QuitRequested; t += FrameTime) Engine.Frame(FrameTime);
    }
}
