using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using com.bribevex.Common;
using com.bribevex.Context.Game.Tower;
using com.bribevex.Context.UI;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // The game booted once for the tests, as the host boots it: the scene, the stand-in server, the loop.
    public static class Booted
    {
        static bool loaded;

        public static void Start()
        {
            if (loaded)
            {
                return;
            }
            loaded = true;
            string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
            Directory.CreateDirectory(data);
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", data);
            Scene.Load();
            // Both sign-ins: the WeChat one ends on TowerMain, the Ball2k one gives the token.
            Until(() => Singleton<UIModel>.Instance.IsUIActive(UIDefine.Name.TowerMain)
                && UnityEngine.Object.FindObjectOfType<TowerMainUIMediator>() != null
                && !string.IsNullOrEmpty(AccessTokenHolder.AccessToken), 20f);
        }

        // Runs a host command line and gives what it printed.
        public static string Do(string line)
        {
            Start();
            return Commands.Run(line);
        }

        // Runs frames until the condition holds (replies of the Ball2k server come on a worker thread),
        // at most for the given real seconds; false if it never held.
        public static bool Until(Func<bool> condition, float seconds = 10f)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed.TotalSeconds > seconds)
                {
                    return false;
                }
                EngineLoop.Step();
                Thread.Sleep(2);
            }
            return true;
        }
    }
}
