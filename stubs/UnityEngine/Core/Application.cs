// Stand-in for Unity's engine (UnityEngine): Application, the running player's fixed plain facts and scene loading.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        French = 14,
        German = 15,
        Japanese = 22,
        Korean = 23,
        Russian = 30,
        Spanish = 34,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42
    }

    public enum ThreadPriority
    {
        Low = 0,
        BelowNormal = 1,
        Normal = 2,
        High = 4
    }

    public enum ApplicationSandboxType
    {
        Unknown = 0,
        NotSandboxed = 1,
        Sandboxed = 2
    }

    public static class Application
    {
        static string s_persistent;
        static string s_cache;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        public static event Action quitting;

        public static void RegisterLogCallback(LogCallback handler)
        {
            logMessageReceived += handler;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
            logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.Android; }
        }

        public static bool isMobilePlatform
        {
            get { return true; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static bool isFocused
        {
            get { return true; }
        }

        public static string persistentDataPath
        {
            get { return s_persistent ?? (s_persistent = TempFolder("persistent")); }
        }

        public static string temporaryCachePath
        {
            get { return s_cache ?? (s_cache = TempFolder("cache")); }
        }

        public static string dataPath
        {
            get { return EngineLoop.DataPath; }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(EngineLoop.DataPath, "StreamingAssets"); }
        }

        static string TempFolder(string name)
        {
            string p = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId, name);
            Directory.CreateDirectory(p);
            return p;
        }

        public static string version
        {
            get { return "1.0.0"; }
        }

        public static string unityVersion
        {
            get { return "5.6.0f3"; }
        }

        public static string bundleIdentifier
        {
            get { return "com.game.shooter"; }
        }

        public static string identifier
        {
            get { return bundleIdentifier; }
        }

        public static string productName
        {
            get { return "Game"; }
        }

        public static string companyName
        {
            get { return "Company"; }
        }

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.English; }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static bool runInBackground { get; set; }

        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;

        public static string loadedLevelName
        {
            get { return EngineLoop.LoadedScene ?? string.Empty; }
        }

        public static int loadedLevel
        {
            get { return EngineLoop.SceneIndex(EngineLoop.LoadedScene); }
        }

        public static bool isLoadingLevel { get; internal set; }

        public static void LoadLevel(string name)
        {
            EngineLoop.RequestScene(name, null);
        }

        public static void LoadLevel(int index)
        {
            LoadLevel(EngineLoop.SceneName(index));
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            EngineLoop.RequestScene(name, op);
            return op;
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            return LoadLevelAsync(EngineLoop.SceneName(index));
        }

        public static void Quit()
        {
            quitting?.Invoke();
            EngineLoop.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        public static void CaptureScreenshot(string filename)
        {
        }

        internal static void ResetState()
        {
            targetFrameRate = -1;
            runInBackground = false;
        }
    }
}
