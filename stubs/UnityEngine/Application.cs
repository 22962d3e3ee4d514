// Stand-in for the Unity engine: Application, Screen, Random and their enums.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string dataPath;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static bool QuitRequested { get; private set; }

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Settable here and by default a folder under the system temp path; in Unity it is
        /// read-only and chosen by the player.
        /// </summary>
        public static string persistentDataPath
        {
            get { return dataPath ?? (persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-stand-in-data")); }
            set
            {
                Directory.CreateDirectory(value);
                dataPath = value;
            }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("[Application] OpenURL " + url);
        }

        /// <summary>
        /// Only sets QuitRequested, where Unity closes the player.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("[Application] Quit");
            QuitRequested = true;
        }

        internal static void Log(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }

        internal static void Reset()
        {
            logMessageReceived = null;
            QuitRequested = false;
            platform = RuntimePlatform.Android;
            targetFrameRate = -1;
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920, while Unity reports the actual screen size.
        /// </summary>
        public static int width
        {
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static float Range(float min, float max)
        {
            return min + (float)(random.Next() / (double)(int.MaxValue - 1)) * (max - min);
        }

        public static int Range(int min, int max)
        {
            return max > min ? random.Next(min, max) : min;
        }
    }
}
