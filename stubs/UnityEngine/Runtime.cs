// Stand-in for the Unity engine's runtime services (Time, Input, Debug, Application, JsonUtility, Screen,
// Cursor, Gizmos and the inspector attributes): plain state the host sets and the scripts read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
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

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type) => this.type = type;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// A folder under the user's data folder (XDG_DATA_HOME on Linux), created if missing.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "DefaultCompany", "Game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Only raises quitting, and the process keeps running. In Unity, Quit also ends the
        /// player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    /// <summary>
    /// Public fields to and from JSON, handed on to System.Text.Json.
    /// </summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// System.Text.Json with IncludeFields writes public fields and public properties and skips
        /// private [SerializeField] fields. Unity's JsonUtility writes public and [SerializeField]
        /// fields but not properties.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public enum KeyCode
    {
        Return,
        U
    }

    public static class Input
    {
        private static readonly HashSet<string> held = new HashSet<string>();
        private static readonly HashSet<string> pressed = new HashSet<string>();
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static bool mouseDown;
        private static bool reset;

        public static Vector3 mousePosition { get; set; }

        public static bool GetButton(string buttonName) => !reset && (held.Contains(buttonName) || pressed.Contains(buttonName));
        public static bool GetButtonDown(string buttonName) => !reset && pressed.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => !reset && keys.Contains(key);
        public static float GetAxis(string axisName) => reset ? 0f : axes.GetValueOrDefault(axisName);
        /// <summary>
        /// Axes come back exactly as the host set them, with no smoothing, and an unknown name
        /// gives 0. In Unity, GetAxis is smoothed and an axis that is not set up throws.
        /// </summary>
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetMouseButtonDown(int button) => !reset && button == 0 && mouseDown;

        /// <summary>
        /// Everything reads as released for the rest of this frame.
        /// </summary>
        public static void ResetInputAxes() => reset = true;

        // Set by the host: a press lasts one frame, a hold until it is released.
        public static void PressButton(string buttonName) => pressed.Add(buttonName);

        public static void HoldButton(string buttonName)
        {
            pressed.Add(buttonName);
            held.Add(buttonName);
        }

        public static void ReleaseButton(string buttonName) => held.Remove(buttonName);
        public static void PressKey(KeyCode key) => keys.Add(key);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void Click() => mouseDown = true;

        internal static void EndFrame()
        {
            pressed.Clear();
            keys.Clear();
            mouseDown = false;
            reset = false;
        }
    }

    [Serializable]
    public struct Resolution
    {
        public int width;
        public int height;

        public override string ToString() => width + " x " + height;
    }

    /// <summary>
    /// A fixed list of resolutions, the largest the monitor's; SetResolution sets the window.
    /// The current resolution is the screen's in fullscreen, the monitor's when windowed.
    /// </summary>
    public static class Screen
    {
        public static Resolution[] resolutions { get; } =
        {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1600, height = 900 },
            new Resolution { width = 1920, height = 1080 }
        };

        public static Resolution currentResolution => fullScreen ? new Resolution { width = width, height = height } : resolutions[resolutions.Length - 1];
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    /// <summary>
    /// Gizmos draw only in the editor, which is not here.
    /// </summary>
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}
