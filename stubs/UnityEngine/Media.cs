// Stand-in for the Unity 4 engine's rendering, text, particle, audio and animation components
// (UnityEngine.dll): plain values, nothing drawn or heard. Sound keeps what is playing so it can be shown.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
    }
    public class AudioClip : Object
    {
        public float length;
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string property, float value) { floats[property] = value; }
        public float GetFloat(string property) { float v; return floats.TryGetValue(property, out v) ? v : 0f; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        Material materialField;
        public Material material { get { return materialField ?? (materialField = new Material()); } set { materialField = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class GUIStyle { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public float time;
        public bool isPlaying { get; private set; }
        /// <summary>Every clip started anywhere, in order, with sound off or on (AudioListener.pause).</summary>
        public static readonly List<string> Log = new List<string>();

        static void Heard(AudioClip c)
        {
            if (c != null) Log.Add((AudioListener.pause ? "(paused) " : "") + c.name);
        }
        public void Play() { isPlaying = true; Heard(clip); }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { Heard(c); }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume = 1f) { Heard(c); }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsTag(string tag) { return state == tag; }
        public bool IsName(string name) { return state == name; }
    }

    /// <summary>Not an engine type: the stand-in for an Animator controller asset, which is not in the repo.
    /// For a state, the state that follows when its clip ends and after how long, and the script method
    /// that an animation event of that clip calls.</summary>
    public class AnimatorController
    {
        public string entry = "IDLE";
        public readonly Dictionary<string, KeyValuePair<string, float>> next = new Dictionary<string, KeyValuePair<string, float>>();
        public readonly Dictionary<string, KeyValuePair<string, float>> events = new Dictionary<string, KeyValuePair<string, float>>();
        public AnimatorController Then(string state, string following, float after)
        {
            next[state] = new KeyValuePair<string, float>(following, after);
            return this;
        }
        public AnimatorController Event(string state, string method, float at)
        {
            events[state] = new KeyValuePair<string, float>(method, at);
            return this;
        }
    }

    public class Animator : Behaviour
    {
        public AnimatorController controller;
        public float speed = 1f;
        string state;
        float stateTime;
        bool eventFired;

        public string State { get { return state ?? (controller != null ? controller.entry : "IDLE"); } }
        public void SetTrigger(string name) { Enter(name); }
        void Enter(string name) { state = name; stateTime = 0; eventFired = false; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = State }; }
        public bool IsInTransition(int layer) { return false; } // a trigger enters its state at once

        internal void Advance(float dt)
        {
            if (!enabled || controller == null) return;
            string s = State;
            stateTime += dt * speed;
            KeyValuePair<string, float> e;
            if (!eventFired && controller.events.TryGetValue(s, out e) && stateTime >= e.Value)
            {
                eventFired = true;
                SendMessage(e.Key, null);
            }
            KeyValuePair<string, float> n;
            if (State == s && controller.next.TryGetValue(s, out n) && stateTime >= n.Value) Enter(n.Key);
        }
    }
}
