// Stand-in for the Unity engine's static services: Time, Debug (to standard output), Application (a Linux player, or the
// platform that TINYFARM_PLATFORM names), Screen, SystemInfo, Input, PlayerPrefs (one file under
// Application.persistentDataPath), attributes and plain components.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get { return PlayerLoop.frameCount; } }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>
        /// Always true here; Unity gives false in a release build.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        static void Write(LogType type, string text)
        {
            string line = type == LogType.Log ? text : (type == LogType.Warning ? "WARNING " : "ERROR ") + text;
            lock (Console.Out) Console.Out.WriteLine(line);
            Application.RaiseLog(text, type);
        }

        public static void Log(object message) { Write(LogType.Log, Convert.ToString(message)); }
        /// <summary>
        /// The context object is dropped, whereas Unity ties it to the log entry.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, Convert.ToString(message)); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Write(LogType.Error, Convert.ToString(message)); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        /// <summary>
        /// An exception with an inner one logs only the inner one here, whereas Unity logs the
        /// exception it was given.
        /// </summary>
        public static void LogException(Exception exception) { Write(LogType.Exception, (exception.InnerException ?? exception).ToString()); }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>
        /// Listeners always get an empty stack trace here, where Unity passes the trace of the log
        /// call.
        /// </summary>
        internal static void RaiseLog(string text, LogType type) { logMessageReceived?.Invoke(text, "", type); }

        // The platform named by TINYFARM_PLATFORM (Android: the game's phone branches run on the stand-ins), else a Linux player.
        public static RuntimePlatform platform
        {
            get { return Enum.TryParse(Environment.GetEnvironmentVariable("TINYFARM_PLATFORM"), out RuntimePlatform named) ? named : RuntimePlatform.LinuxPlayer; }
        }
        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// These are fixed values here, whereas Unity reads them from the built player's settings.
        /// </summary>
        public static string version { get { return "1.0.0"; } }
        public static string identifier { get { return "com.example.tinyfarm"; } }
        public static string unityVersion { get { return "2019.4.0f1"; } }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Always reachable over a local network here, whatever the machine's real connection.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        // The folder named by TINYFARM_DATA, else ~/.tinyfarm.
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("TINYFARM_DATA");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".tinyfarm");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit()
        {
            Debug.Log("[Application] Quit");
            PlayerLoop.quitRequested = true;
        }

        public static void OpenURL(string url) { Debug.Log("[Application] OpenURL " + url); }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1080 by 1920 here, unlike Unity, which reports the actual
        /// display or window size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Linux PC"; } }

        // One id per data folder, kept in it, as a device keeps its own.
        public static string deviceUniqueIdentifier
        {
            get
            {
                var file = Path.Combine(Application.persistentDataPath, "device-id");
                if (!File.Exists(file)) File.WriteAllText(file, Guid.NewGuid().ToString("N"));
                return File.ReadAllText(file).Trim();
            }
        }
    }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> _values;
        static string _file;

        static Dictionary<string, string> Values
        {
            get
            {
                var file = Path.Combine(Application.persistentDataPath, "playerprefs.txt");
                if (_values != null && file == _file) return _values;
                _file = file;
                _values = new Dictionary<string, string>();
                if (File.Exists(file))
                {
                    foreach (var line in File.ReadAllLines(file))
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0) _values[Uri.UnescapeDataString(line.Substring(0, eq))] = Uri.UnescapeDataString(line.Substring(eq + 1));
                    }
                }
                return _values;
            }
        }

        internal static void Reload() { _values = null; }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Every set writes the whole file straight away, whereas Unity keeps changes in memory
            // until Save is called or the player quits.
            Save();
        }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var pair in Values) lines.Add(Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(pair.Value));
            File.WriteAllLines(_file, lines);
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out var v) ? v : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            // Every value is stored as text here, so a number saved with SetString reads back
            // through GetInt, whereas Unity gives the default when the key holds another type.
            return Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        volatile bool _done;

        public bool isDone { get { return _done; } internal set { _done = value; } }
        /// <summary>
        /// Progress jumps from 0 to 1 here, with no values in between as Unity reports.
        /// </summary>
        public float progress { get { return _done ? 1f : 0f; } }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height = 8) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteAlways : Attribute { }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first camera of any kind is returned here, whereas Unity returns the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public class Animation : Behaviour { }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAs : Attribute
    {
        public FormerlySerializedAs(string oldName) { }
    }
}
