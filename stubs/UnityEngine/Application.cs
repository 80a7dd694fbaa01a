// Stand-in for Unity's UnityEngine.Application and RuntimePlatform: reports the Android player the game was built for.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        public static bool isPlaying { get { return true; } }
        public static RuntimePlatform platform { get; } = RuntimePlatform.Android;
        public static string identifier { get; } = "com.bribevex.ball2k";
        public static string version { get; } = "1.0.0";

        // The data folder: GAME_DATA_DIR, or ./run-data under the working folder.
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "run-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static void OpenURL(string url) { Debug.Log("[Application] OpenURL " + url); }
        public static void Quit()
        {
            Debug.Log("[Application] Quit");
            EngineLoop.QuitRequested = true;
        }
    }
}
