// A stand-in for the Unity engine: application settings from the host, time, input, logging.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }

    public static class Application
    {
        // Settings the host (the start program or a test) sets; the defaults are those of the store build.
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-saves");
        public static string dataPath = ".";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static int targetFrameRate = -1;
        public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.LinuxEditor; } }
        public static bool isQuitting;
        public static readonly List<string> openedURLs = new List<string>();

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        internal static void Report(string message, string trace, LogType type)
        {
            if (logMessageReceived != null) logMessageReceived(message, trace, type);
        }

        public static void Quit() { isQuitting = true; }
        public static void OpenURL(string url) { openedURLs.Add(url); }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        static void Write(string prefix, object message, string trace, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Error.WriteLine(prefix + text + (trace.Length > 0 ? "\n" + trace : ""));
            Application.Report(text, trace, type);
        }

        public static void Log(object message) { Write("", message, "", LogType.Log); }
        public static void LogError(object message) { Write("Error: ", message, "", LogType.Error); }
        public static void LogException(Exception e)
        {
            // The game's frames only: the stand-in's reflective call comes below them.
            string trace = e.StackTrace ?? "";
            int cut = trace.IndexOf("  at (wrapper managed-to-native) System.Reflection");
            Write("Exception: ", e.GetType().Name + ": " + e.Message, cut >= 0 ? trace.Substring(0, cut).TrimEnd() : trace, LogType.Exception);
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel = "stand-in device";
    }

    public static class Screen
    {
        public static int width = 1334;
        public static int height = 750;
    }

    public enum KeyCode { None = 0, Escape = 27, Mouse0 = 323, Mouse1 = 324 }

    public struct Touch
    {
        public Vector2 position;
        public int fingerId;
    }

    /// <summary>
    /// Fed by the host: a key is down in the frame after Hold and up in the frame after Release; a
    /// Press is both in one frame, as a quick tap between two frames is.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static Vector3 acceleration;
        public static int touchCount;

        public static void Press(KeyCode key) { Hold(key); Release(key); }
        public static void Hold(KeyCode key) { down.Add(key); held.Add(key); }
        public static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
        public static Touch GetTouch(int index) { return new Touch(); }
    }

    /// <summary>The host's side: it runs frames and sends the application messages.</summary>
    public static class EngineHost
    {
        public static void Frame() { Scene.Frame(); }
        public static void Pause(bool paused) { Scene.SendToAll("OnApplicationPause", paused); }
        public static void Quit() { Scene.SendToAll("OnApplicationQuit"); }

        /// <summary>Clears the scene, assets and time, for a test that starts the game anew.</summary>
        public static void Reset()
        {
            Scene.Reset();
            SocialPlatforms.LocalPlatform.Reset();
            Time.time = Time.deltaTime = 0f;
            Input.touchCount = 0;
            Input.acceleration = Vector3.zero;
            Random.InitState(1);
            Time.timeScale = 1f;
            Application.isQuitting = false;
        }
    }
}
