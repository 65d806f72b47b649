// A plain stand-in for the Unity engine, written for this project's scripts from their calls; it
// is not Unity. Input, screen, log, files, JSON, scenes, events and the inspector's attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    /// <summary>The host sets the touches and the mouse; the scripts read them.</summary>
    public static class Input
    {
        static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;
        public static Vector3 mousePosition { get; set; }

        public static Touch GetTouch(int index) => touches[index];

        public static void SetTouches(params Touch[] current) => touches = current;
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>A folder that the host may set; at first, the one the program runs from.</summary>
        public static string persistentDataPath { get; set; } = AppContext.BaseDirectory;

        /// <summary>A handler that answers false keeps the program running.</summary>
        public static event Func<bool> wantsToQuit;

        public static void Quit()
        {
            if (wantsToQuit == null || wantsToQuit.GetInvocationList().Cast<Func<bool>>().All(handler => handler()))
            {
                Environment.Exit(0);
            }
        }
    }

    /// <summary>Public fields to and from JSON; text that is not JSON throws ArgumentException.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException("JSON parse error: " + e.Message, e);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>A loaded scene; each load is a new one.</summary>
    public struct Scene
    {
        internal int handle;

        public string name { get; internal set; }

        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public override bool Equals(object other) => other is Scene s && s == this;
        public override int GetHashCode() => handle;
    }

    /// <summary>
    /// Scenes are not written: the host builds a scene's objects after loading it.
    /// </summary>
    public static class SceneManager
    {
        internal static Scene active;
        static int loads;

        /// <summary>Makes the scene active and destroys every object not kept on load.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.Unload();
            active = new Scene { name = sceneName, handle = ++loads };
        }

        public static Scene GetActiveScene() => active;

        /// <summary>The active scene when the names match, else an invalid scene.</summary>
        public static Scene GetSceneByName(string name) => active.name == name ? active : default;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>The host wires with AddListener what the inspector would.</summary>
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction listener in listeners.ToList())
            {
                listener();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
}
