// Stand-in for the Unity engine's player services (UnityEngine): Time, Input, Touch, KeyCode, Application, Screen, Debug.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double s_Time, s_Realtime;
        static float s_TimeScale = 1f;

        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get { return (float)s_Realtime; } }
        public static int frameCount { get; internal set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value; }
        }

        internal static void Reset()
        {
            s_Time = s_Realtime = 0;
            s_TimeScale = 1f;
            deltaTime = unscaledDeltaTime = 0f;
            frameCount = 0;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode { Escape = 27 }

    // Touches and keys are set by the host (EngineHost) for one frame.
    public static class Input
    {
        internal static readonly List<Touch> s_Touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

        public static int touchCount { get { return s_Touches.Count; } }
        public static Touch GetTouch(int index) { return s_Touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }
        /// <summary>
        /// This property has no setter, so it always reads (0, 0, 0), unlike Unity, where it
        /// follows the mouse or the first touch.
        /// </summary>
        public static Vector3 mousePosition { get; }

        internal static void ClearFrame()
        {
            s_Touches.Clear();
            s_KeysDown.Clear();
        }
    }

    public enum RuntimePlatform { Android }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English }

    public enum LogType { Error, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        // $GAME_DATA_DIR, else ./game-data; the folder is made on first use.
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "./game-data" : dir);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>
        /// The platform and language are fixed values here, whereas Unity reports the device's real
        /// platform and system language.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        /// <summary>
        /// This is always 30 and cannot be set, unlike Unity, where scripts assign it.
        /// </summary>
        public static int targetFrameRate { get { return 30; } }

        public static void Quit() { EngineHost.Quit(); }

        /// <summary>
        /// This only prints the URL to standard output and opens nothing, unlike Unity, which hands
        /// the URL to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

        [ThreadStatic] static bool t_InLogCallback;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handlers = logMessageReceived;
            if (handlers == null || t_InLogCallback) return;
            t_InLogCallback = true;
            try
            {
                foreach (LogCallback h in handlers.GetInvocationList())
                {
                    try { h(condition, stackTrace, type); }
                    catch (Exception e) { Console.Error.WriteLine("Exception in a log handler: " + e); }
                }
            }
            finally { t_InLogCallback = false; }
        }

        internal static void Reset() { logMessageReceived = null; }
    }

    public enum ScreenOrientation { Portrait }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 720 by 1280 here, unlike Unity, which reports the real
        /// screen or window size.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
        public static ScreenOrientation orientation { get { return ScreenOrientation.Portrait; } }
    }

    // Each log is one line on standard output, and goes to Application.logMessageReceived.
    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message, null); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
        public static void LogError(object message) { Write(LogType.Error, message, null); }
        public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args), null); }
        public static void LogException(Exception exception, Object context)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
            Console.Error.WriteLine(exception);
        }

        static void Write(LogType type, object message, string stackTrace)
        {
            string text = message == null ? "Null" : message.ToString();
            string prefix = type == LogType.Log ? "Debug: " : type == LogType.Warning ? "Warning: "
                : type == LogType.Error ? "Error: " : "Exception: ";
            Console.WriteLine(prefix + text);
            if (stackTrace == null) stackTrace = type == LogType.Log || type == LogType.Warning ? "" : Environment.StackTrace;
            Application.RaiseLog(text, stackTrace, type);
        }
    }
}
