// The host: plays Unity's part for the game. It loads "the scene", runs the player loop and reads typed
// commands, one a line, from a file named on the command line or from standard input.
using System;
using System.IO;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
            Scene.Load();
            string line;
            while ((line = input.ReadLine()) != null)
            {
                string output = Commands.Run(line);
                if (output == null)
                {
                    break;
                }
                Console.Write(output);
                // The game quit (Application.Quit).
                if (EngineLoop.QuitRequested)
                {
                    break;
                }
            }
            Scene.Unload();
            return 0;
        }
    }
}
