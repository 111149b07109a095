// Stand-in for the Unity engine (UnityEngine): Application (platform, paths, level loading
// through EngineHost's scene builders, OpenURL, Quit) and the RuntimePlatform list.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17,
        MetroPlayerX86 = 18, WSAPlayerX86 = 18, MetroPlayerX64 = 19, WSAPlayerX64 = 19, MetroPlayerARM = 20, WSAPlayerARM = 20,
    }

    public static class Application
    {
        internal static string loadedLevelNameValue = "";
        internal static string persistentDataPathValue = Path.Combine(AppContext.BaseDirectory, "PersistentData");

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool runInBackground;
        public static int targetFrameRate = -1;

        /// <summary>Set by Quit.</summary>
        public static bool hasQuit { get; private set; }

        /// <summary>URLs given to OpenURL, in order.</summary>
        public static readonly System.Collections.Generic.List<string> openedUrls = new System.Collections.Generic.List<string>();

        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(persistentDataPathValue); return persistentDataPathValue; }
        }
        public static string temporaryCachePath { get { return Path.GetTempPath().TrimEnd('/', '\\'); } }

        public static string loadedLevelName { get { return loadedLevelNameValue; } }

        public static void LoadLevel(string name) { EngineHost.LoadScene(name, null); }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation();
            EngineHost.LoadScene(name, op);
            return op;
        }

        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
            Debug.Log("OpenURL: " + url);
        }

        public static void Quit() { hasQuit = true; }

        internal static void ResetState()
        {
            loadedLevelNameValue = "";
            hasQuit = false;
            openedUrls.Clear();
            runInBackground = false;
            targetFrameRate = -1;
        }
    }
}
