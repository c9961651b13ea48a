// Part of the engine stand-in (UnityEngine): Application - paths, platform, level loading (levels are empty: no scene files), Quit and the log callbacks.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5,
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

    public sealed class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static string s_DataPath = "";
        private static string s_PersistentDataPath = "";
        private static string s_LoadedLevelName = "";
        private static int s_LoadedLevel;
        private static LogCallback s_RegisteredCallback;
        private static readonly System.Collections.Generic.List<string> s_LevelNames = new System.Collections.Generic.List<string>();

        public static event LogCallback logMessageReceived;

        internal static void Reset(string dataPath, string persistentDataPath)
        {
            s_DataPath = dataPath ?? "";
            s_PersistentDataPath = persistentDataPath ?? "";
            s_LoadedLevel = 0;
            s_LoadedLevelName = "";
            s_LevelNames.Clear();
            s_LevelNames.Add("");
            s_RegisteredCallback = null;
            logMessageReceived = null;
            targetFrameRate = -1;
            runInBackground = false;
        }

        public static string dataPath
        {
            get { return s_DataPath; }
        }

        public static string persistentDataPath
        {
            get { return s_PersistentDataPath; }
        }

        /// <summary>The shipped StreamingAssets folder as the Android build gives it: a URL (there "jar:file://…!/assets") that
        /// WWW reads, here a file:// one.</summary>
        public static string streamingAssetsPath
        {
            get { return "file://" + Path.Combine(s_DataPath, "StreamingAssets"); }
        }

        public static string temporaryCachePath
        {
            get { return Path.Combine(s_PersistentDataPath, "Cache"); }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.WindowsPlayer; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static bool isMobilePlatform
        {
            get { return false; }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static bool runInBackground { get; set; }

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        /// <summary>
        /// This stub always returns this text, whereas Unity returns the version set in the player
        /// settings.
        /// </summary>
        public static string version
        {
            get { return "1.0"; }
        }

        // ---- levels ----

        public static int loadedLevel
        {
            get { return s_LoadedLevel; }
        }

        public static string loadedLevelName
        {
            get { return s_LoadedLevelName; }
        }

        public static bool isLoadingLevel
        {
            get { return EngineHost.IsLoadingLevel; }
        }

        /// <summary>
        /// A name not yet seen is appended and given the next index, so any level name loads here,
        /// where Unity logs an error for a scene missing from the build settings; NameOfLevel
        /// likewise makes up names of the form Level plus the index.
        /// </summary>
        private static int IndexOfLevel(string name)
        {
            int index = s_LevelNames.IndexOf(name);
            if (index < 0)
            {
                s_LevelNames.Add(name);
                index = s_LevelNames.Count - 1;
            }
            return index;
        }

        private static string NameOfLevel(int index)
        {
            while (s_LevelNames.Count <= index)
                s_LevelNames.Add("Level" + s_LevelNames.Count);
            return index >= 0 ? s_LevelNames[index] : "";
        }

        internal static void SetLoadedLevel(string name, int index)
        {
            s_LoadedLevelName = name;
            s_LoadedLevel = index;
            Time.LevelLoaded();
        }

        public static void LoadLevel(string name)
        {
            EngineHost.QueueLevelLoad(name, IndexOfLevel(name), false);
        }

        public static void LoadLevel(int index)
        {
            EngineHost.QueueLevelLoad(NameOfLevel(index), index, false);
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            return EngineHost.QueueLevelLoad(levelName, IndexOfLevel(levelName), false);
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            return EngineHost.QueueLevelLoad(NameOfLevel(index), index, false);
        }

        public static void LoadLevelAdditive(string name)
        {
            EngineHost.QueueLevelLoad(name, IndexOfLevel(name), true);
        }

        public static void LoadLevelAdditive(int index)
        {
            EngineHost.QueueLevelLoad(NameOfLevel(index), index, true);
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
        {
            return EngineHost.QueueLevelLoad(levelName, IndexOfLevel(levelName), true);
        }

        public static AsyncOperation LoadLevelAdditiveAsync(int index)
        {
            return EngineHost.QueueLevelLoad(NameOfLevel(index), index, true);
        }

        // ---- quitting, urls, logs ----

        public static void Quit()
        {
            EngineHost.QuitRequested = true;
        }

        /// <summary>
        /// Empty in this stub, whereas Unity opens the URL in the system browser.
        /// </summary>
        public static void OpenURL(string url)
        {
        }

        public static void RegisterLogCallback(LogCallback handler)
        {
            s_RegisteredCallback = handler;
        }

        internal static bool HasLogCallbacks
        {
            get { return s_RegisteredCallback != null || logMessageReceived != null; }
        }

        internal static void CallLogCallbacks(string condition, string stackTrace, LogType type)
        {
            LogCallback registered = s_RegisteredCallback;
            if (registered != null)
                registered(condition, stackTrace, type);
            LogCallback handlers = logMessageReceived;
            if (handlers != null)
                handlers(condition, stackTrace, type);
        }
    }
}
