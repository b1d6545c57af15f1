// Stand-in for the Unity 4 engine's player services (UnityEngine.dll): Time, Input, Screen, Application,
// PlayerPrefs, Resources, Debug and Camera, headless.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's player services with static state that Engine advances and resets: a clock,
    /// input the host feeds for one frame, a fixed screen size, prefs kept in a text file,
    /// Resources read from a folder beside the build, and an orthographic camera.
    /// </summary>
    public static class Time
    {
        public static float time, deltaTime, realtimeSinceStartup;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
        }
        internal static void Reset() { time = deltaTime = realtimeSinceStartup = 0; timeScale = 1f; fixedDeltaTime = 0.02f; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { Escape, S, D, F }

    public static class Input
    {
        static Touch[] touchList = new Touch[0];
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static bool mouseDown, mouseUp;
        public static Vector3 mousePosition;

        public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
        public static int touchCount { get { return touchList.Length; } }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        /// <summary>
        /// Only button 0 ever reports, following the fed touch; Unity also reports the other mouse
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        /// <summary>The host's input for the next frame: one touch, which the mouse follows as the engine does.</summary>
        public static void Feed(TouchPhase phase, Vector2 position)
        {
            touchList = new[] { new Touch { position = position, phase = phase } };
            mousePosition = position;
            mouseDown = phase == TouchPhase.Began;
            mouseUp = phase == TouchPhase.Ended;
        }
        public static void FeedKey(KeyCode key) { keys.Add(key); }
        internal static void EndFrame() { touchList = new Touch[0]; keys.Clear(); mouseDown = mouseUp = false; }
        internal static void Clear() { EndFrame(); mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size, which Camera.aspect and the screen conversions use; Unity reports the real
        /// display.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        /// <summary>Reachable unless the environment variable GAME_OFFLINE is set to 1.</summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                return Environment.GetEnvironmentVariable("GAME_OFFLINE") == "1"
                    ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }
        public static void LoadLevel(int index) { Engine.pendingLevel = index; }
        public static void LoadLevel(string name)
        {
            int index = Engine.SceneIndex == null ? -1 : Engine.SceneIndex(name);
            if (index < 0) { Debug.LogError("Level '" + name + "' is not in the build"); return; }
            Engine.pendingLevel = index;
        }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    /// <summary>Kept in a file (GAME_PREFS, default prefs.txt in the working folder), one key a line.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        public static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("GAME_PREFS") ?? Path.GetFullPath("prefs.txt"); }
        }
        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = Uri.UnescapeDataString(line.Substring(tab + 1));
                    }
                return values;
            }
        }
        /// <summary>Forgets what was read, so the next call reads the file again (a new start).</summary>
        public static void Reload() { values = null; }
        static void Write()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in Values) lines.Add(kv.Key + "\t" + Uri.EscapeDataString(kv.Value));
            File.WriteAllLines(FilePath, lines);
        }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        /// <summary>
        /// Every change is written to the file at once; Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); Write(); }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; Write(); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string s; int v;
            return Values.TryGetValue(key, out s) && int.TryParse(s, out v) ? v : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            string s;
            return Values.TryGetValue(key, out s) ? s : defaultValue;
        }
        public static void DeleteKey(string key) { Values.Remove(key); Write(); }
        public static void DeleteAll() { Values.Clear(); Write(); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Loads from the Resources folder beside the build: text files as TextAssets; art and sound,
    /// which are not in the repo, as blank placeholders named after their path.</summary>
    public static class Resources
    {
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        static string TextFile(string path)
        {
            foreach (string ext in new[] { ".xml", ".txt", ".bytes" })
                if (File.Exists(Path.Combine(Folder, path + ext))) return Path.Combine(Folder, path + ext);
            return null;
        }
        public static Object Load(string path)
        {
            string file = TextFile(path);
            if (file != null) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            // Every other asset the game loads without naming a type is a sound.
            return new AudioClip { name = path };
        }
        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset)) return Load(path);
            if (type == typeof(Sprite)) return new Sprite { name = path };
            if (type == typeof(AudioClip)) return new AudioClip { name = path };
            return null;
        }
        /// <summary>
        /// Unity returns null for a missing asset, but this stub returns a placeholder: Load(path)
        /// gives an AudioClip when no text file matches, so Load&lt;TextAsset&gt; for a missing
        /// file throws InvalidCastException at the cast.
        /// </summary>
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Live())
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }
        /// <summary>
        /// Assumes an orthographic camera facing along +z with no rotation; Unity takes the
        /// camera's rotation and projection into account.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (v.x - 0.5f) * 2f * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2f * orthographicSize, p.z + v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 v)
        {
            return ViewportToWorldPoint(new Vector3(v.x / Screen.width, v.y / Screen.height, v.z));
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 p = transform.position;
            return new Vector3(((w.x - p.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width,
                               ((w.y - p.y) / (2f * orthographicSize) + 0.5f) * Screen.height, w.z - p.z);
        }
    }
}
