using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using com.bribevex.Common;
using com.bribevex.Context.Game.Tower;
using com.bribevex.Context.UI;
using Host;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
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
            Launch = Commands.Run("show ContextView/CanvasUI/Menu/ScreenAdaption_Menu_Down");
        }

        // What the menu's bottom showed at launch.
        internal static string Launch { get; private set; }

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

        // A player's hands on it: objects and texts by path, clicks, the screens open.
        internal static Model Model => Model.instance;

        internal static GameMediator Game => Find("ContextView/ScriptsController").GetComponent<GameMediator>();

        internal static GameObject Find(string path) => Commands.Find(path);

        internal static GameObject Find(GameObject parent, string name) => parent.transform.Find(name).gameObject;

        internal static GameObject[] Children(string path) => Find(path).transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf).ToArray();

        internal static string Text(string path) => Find(path).GetComponents<Text>()[0].text;

        internal static string Text(GameObject parent, string name) => Find(parent, name).GetComponents<Text>()[0].text;

        internal static string Tips() => string.Join("\n", Find("ContextView/CanvasUI/TipsUI").GetComponentsInChildren<Text>().Select(t => t.text));

        internal static void Click(string path) => Assert.Equal("", Do("click " + path));

        // A click on an object no path names alone (list rows share their names).
        internal static void Click(GameObject target)
        {
            ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
            Do("wait 0.1");
        }

        internal static bool IsOpen(UIDefine.Name name) => Singleton<UIModel>.Instance.IsUIActive(name);

        internal static UIView View(UIDefine.Name name) => Singleton<UIModel>.Instance.ActiveUIViews.Find(s => s.UIName == name).UIView;

        internal static void Open(UIDefine.Name name, params object[] showParams)
        {
            Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam { UIName = name, ShowParams = showParams });
            Do("wait 0.1");
        }
    }
}
