using System;
using System.IO;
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
            EngineLoop.Run(3f);
        }

        // Runs a host command line and gives what it printed.
        public static string Do(string line)
        {
            Start();
            return Commands.Run(line);
        }
    }
}
