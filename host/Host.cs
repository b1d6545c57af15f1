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
        foreach (Type t in new[] { typeof(Button), typeof(ButtonAudio), typeof(ButtonMapSelect), typeof(ButtonPowerUp),
                                   typeof(ButtonQuestNotification), typeof(ButtonToggle), typeof(ButtonVideoOfferwall) })
            Engine.ExecutionOrder[t] = -2; // the buttons read the touch before the scripts that read them
        Engine.ExecutionOrder[typeof(MenuMain)] = -1;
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

    /// <summary>Runs frames until the condition holds or the time runs out; true if it held.</summary>
    public static bool WaitFor(Func<bool> condition, float seconds = 30f)
    {
        for (float t = 0; t < seconds && !Engine.QuitRequested; t += FrameTime)
        {
            if (condition()) return true;
            Engine.Frame(FrameTime);
        }
        return condition();
    }

    /// <summary>Runs one typed command; false once the game has quit.</summary>
    public static bool Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return !Engine.QuitRequested;
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "tap": if (arg == "") TapEmpty(); else { string[] nth = arg.Split('#'); Tap(nth[0].Trim(), nth.Length > 1 ? int.Parse(nth[1]) : 1); } break;
            case "swipe": Swipe(arg); break;
            case "key": Key(arg); break;
            case "show": Out.Write(Show()); break;
            default: Out.WriteLine("? commands: wait SECONDS, tap [NAME [#N]], swipe up|down|left|right, key S|D|F|Escape, show"); break;
        }
        return !Engine.QuitRequested;
    }

    static Vector2 ToScreen(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

    static void Touch(Vector2 from, Vector2 to)
    {
        Input.Feed(TouchPhase.Began, from);
        Engine.Frame(FrameTime);
        if (to != from)
        {
            Input.Feed(TouchPhase.Moved, to);
            Engine.Frame(FrameTime);
        }
        Input.Feed(TouchPhase.Ended, to);
        Engine.Frame(FrameTime);
    }

    /// <summary>A touch at the centre of the collider of the active object of that name (the nth of them).</summary>
    public static bool Tap(string name, int n = 1)
    {
        foreach (GameObject go in Engine.Objects())
        {
            Collider2D c = go.GetComponent<Collider2D>();
            if (go.name == name && go.activeInHierarchy && c != null && c.enabled && --n == 0)
            {
                Vector2 p = ToScreen(c.bounds.center);
                Touch(p, p);
                return true;
            }
        }
        Out.WriteLine("no button \"" + name + "\" on screen");
        return false;
    }

    /// <summary>A point of the screen with no collider under it.</summary>
    static Vector2 EmptySpot()
    {
        for (float y = 0.5f; y > 0.05f; y -= 0.05f)
            for (float x = 0.5f; x < 0.95f; x += 0.05f)
            {
                Vector3 w = Camera.main.ViewportToWorldPoint(new Vector3(x, y, 0));
                if (Physics2D.OverlapPoint(w) == null) return ToScreen(w);
            }
        return new Vector2(Screen.width / 2, Screen.height / 2);
    }

    public static void TapEmpty() { Vector2 p = EmptySpot(); Touch(p, p); }

    /// <summary>A touch that moves two world units, far enough to read as a swipe.</summary>
    public static void Swipe(string direction)
    {
        Vector3 d = direction == "up" ? Vector3.up : direction == "down" ? Vector3.down
                  : direction == "left" ? Vector3.left : Vector3.right;
        Vector2 from = EmptySpot();
        Vector3 w = Camera.main.ScreenToWorldPoint(from);
        Touch(from, ToScreen(w + d * 2f));
    }

    public static void Key(string name)
    {
        KeyCode key;
        if (!Enum.TryParse(name, true, out key)) { Out.WriteLine("no key " + name); return; }
        Input.FeedKey(key);
        Engine.Frame(FrameTime);
    }

    /// <summary>What the player sees and hears: the sounds since the previous show, the active objects by name,
    /// with their texts, button states and positions.</summary>
    public static string Show()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine("-- " + Scene + " at " + Time.time.ToString("F1", CultureInfo.InvariantCulture) + " s");
        List<string> heard = AudioSource.Log.FindAll(clip => !clip.StartsWith("(paused) ")); // sound off: none
        if (heard.Count > 0) s.AppendLine("  heard: " + string.Join(", ", heard));
        AudioSource.Log.Clear(); // the next show tells what is heard after this one
        foreach (GameObject go in Engine.Objects())
        {
            if (!go.activeInHierarchy || go.transform.lossyScale.x == 0) continue;
            TextMesh text = go.GetComponent<TextMesh>();
            Button button = go.GetComponent<Button>();
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            if (text == null && button == null && (sprite == null || sprite.sprite == null)) continue;
            Vector3 p = go.transform.position;
            s.Append("  " + go.name + string.Format(CultureInfo.InvariantCulture, " ({0:F1}, {1:F1})", p.x, p.y));
            if (text != null) s.Append(" \"" + text.text.Replace(Environment.NewLine, "|").Replace("\n", "|") + "\"");
            if (button != null) s.Append(" [" + button.myState + (button.enabled && button.collider2D != null && button.collider2D.enabled ? "" : ", off") + "]");
            if (sprite != null && sprite.sprite != null) s.Append(" <" + sprite.sprite.name + ">");
            s.AppendLine();
        }
        return s.ToString();
    }
}
