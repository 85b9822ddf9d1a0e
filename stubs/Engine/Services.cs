// Stand-in for the Unity engine's services: log, application, time, input, player prefs, screen,
// quality and render settings, Android calls and the location service. What a device would do
// is written to the log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) { Write(message, LogType.Log); }
        public static void LogError(object message) { Write(message, LogType.Error); }
        public static void LogException(Exception exception) { Write(exception, LogType.Exception); }

        static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            if (EngineHost.EchoLog) Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.RaiseLog(text, type);
        }
    }

    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        internal static void RaiseLog(string text, LogType type)
        {
            // The stack trace handed to listeners is always empty in this stub, whereas Unity can
            // pass the call stack as this argument.
            if (logMessageReceived != null) logMessageReceived(text, "", type);
        }

        internal static void ClearLogListeners() { logMessageReceived = null; }

        /// <summary>
        /// Always Android, whatever machine runs the code; Unity reports the platform it is
        /// actually running on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>
        /// Fixed as a carrier data connection, so a network check always succeeds here, unlike
        /// Unity, which reports the device's real state.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaCarrierDataNetwork; } }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
        public static void Quit() { Debug.Log("Application.Quit"); }

        public static void LoadLevel(int index) { EngineHost.RequestLoad(index, null, false); }
        public static void LoadLevel(string name) { EngineHost.RequestLoad(-1, name, false); }
        public static AsyncOperation LoadLevelAsync(int index) { return EngineHost.RequestLoad(index, null, true); }
        public static AsyncOperation LoadLevelAsync(string name) { return EngineHost.RequestLoad(-1, name, true); }
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory only and are lost when the process ends, whereas Unity's
        /// PlayerPrefs are stored and kept between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

    public struct LocationInfo
    {
        public float latitude, longitude, altitude, horizontalAccuracy;
        public double timestamp;
    }

    /// <summary>The device's location service: the user has not enabled it.</summary>
    public class LocationService
    {
        public bool isEnabledByUser { get { return false; } }
        public LocationServiceStatus status { get; private set; }
        public LocationInfo lastData { get { return new LocationInfo(); } }
        public void Start() { status = LocationServiceStatus.Failed; }
        public void Stop() { status = LocationServiceStatus.Stopped; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static Touch[] touchList = new Touch[0];

        public static LocationService location { get; internal set; } = new LocationService();
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
    }

    public static class Screen
    {
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class QualitySettings
    {
        static int level = 2;
        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = index; }
        internal static void Reset() { level = 2; }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    /// <summary>A Java class on the Android side: a call to it is written to the log.</summary>
    public class AndroidJavaClass
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }
        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("Android " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    /// <summary>Plain stand-in for the sign-in and leaderboard service: it logs what it is given and answers true.</summary>
    public static class Social
    {
        public static void ShowLeaderboardUI() { Debug.Log("Social: leaderboard shown"); }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Social: score " + score + " reported to " + board);
            callback(true);
        }
    }
}
