// Stand-in for the Unity 4 engine's Java bridge (AndroidJavaClass, AndroidJavaObject). There is no Java
// here: a Java class name maps to a C# stand-in type registered with AndroidJavaClass.Register, and calls
// go to its members by name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal object target;
        internal Type type;
        public AndroidJavaObject(object target) { this.target = target; type = target == null ? null : target.GetType(); }
        protected AndroidJavaObject() { }

        internal static object Invoke(Type type, object target, string method, object[] args)
        {
            BindingFlags f = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            MethodInfo m = type.GetMethod(method, f);
            if (m == null) throw new Exception("No Java method " + type.Name + "." + method);
            return m.Invoke(target, args.Length == 0 ? null : args);
        }
        internal static T Wrap<T>(object r)
        {
            if (typeof(T) == typeof(AndroidJavaObject) && !(r is AndroidJavaObject)) return (T)(object)new AndroidJavaObject(r);
            return (T)r;
        }
        public void Call(string method, params object[] args) { Invoke(type, target, method, args); }
        public T Call<T>(string method, params object[] args) { return Wrap<T>(Invoke(type, target, method, args)); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly Dictionary<string, Type> classes = new Dictionary<string, Type> { { "com.unity3d.player.UnityPlayer", typeof(UnityPlayer) } };
        public static void Register(string javaName, Type type) { classes[javaName] = type; }

        public AndroidJavaClass(string className)
        {
            if (!classes.TryGetValue(className, out type)) throw new Exception("Java class not found: " + className);
        }
        public T CallStatic<T>(string method, params object[] args) { return Wrap<T>(Invoke(type, null, method, args)); }
        public T GetStatic<T>(string field)
        {
            PropertyInfo p = type.GetProperty(field, BindingFlags.Public | BindingFlags.Static);
            return Wrap<T>(p.GetValue(null));
        }

        /// <summary>The player's activity (a plain object) and the message route from Java back to a script.</summary>
        class UnityPlayer
        {
            public static object currentActivity { get { return new object(); } }
        }
    }

    /// <summary>Java-side plug-ins answer scripts as UnityPlayer.UnitySendMessage does: a message to the
    /// scripts on the active object of that name.</summary>
    public static class UnitySendMessage
    {
        public static void To(string objectName, string method, string message)
        {
            GameObject go = GameObject.Find(objectName);
            if (go != null) go.SendMessage(method, message);
        }
    }
}
