using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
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

        // Booted once TowerMain has its mediator (a screen joins its context on Start, a frame on).
        internal static void StartOnMain()
        {
            Start();
            Assert.True(Until(() => View(UIDefine.Name.TowerMain).GetComponents<TowerMainUIMediator>().Length > 0));
        }

        internal static void Opened(UIDefine.Name name)
        {
            Assert.True(Until(() => IsOpen(name)));
            Do("wait 0.1");
        }

        internal static string PromptOf(string path)
        {
            Singleton<UIModel>.Instance.GetLayerObject(SortingLayerType.End, "Prompt").TouchComponent<Text>().text = "";
            Click(path);
            return Text("UIRoot/Prompt");
        }

        internal static int Videos { get { return Singleton<TowerModel>.Instance.playerInfo.intData.videoCount; } }

        // The merge-ball board: its balls, the one to aim, drops and landings.
        internal static Ball[] Balls => GameObject.FindGameObjectWithTag("GameSpart").GetComponentsInChildren<Ball>().Where(b => b && b.powerNum > 0).ToArray();

        internal static Ball Aimed => Balls.Single(b => !b.isFire);

        // Closes the Tower popups over the board (the first-login sign-in, the timed red coin...).
        internal static void CloseScreens()
        {
            UIModel ui = Singleton<UIModel>.Instance;
            while (ui.GetTopActiveUI().UIName != UIDefine.Name.TowerMain)
            {
                Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(ui.GetTopActiveUI().UIName);
                Do("wait 0.1");
            }
        }

        // The board after a restart, with no screen over it.
        internal static void FreshBoard()
        {
            Start();
            CloseScreens();
            Singleton<TowerSignalManager>.Instance.ViewSignalManager.RestartResetGameSignal.Dispatch();
            Do("wait 0.1");
        }

        // Aims from the middle to screen x and drops (again if a timed popup came in between).
        internal static Ball Fire(float x)
        {
            Ball ball = Aimed;
            for (int i = 0; i < 3 && !ball.isFire; i++)
            {
                CloseScreens();
                Do("press 360 900");
                Do("press " + x + " 900");
                Do("release");
            }
            Assert.True(ball.isFire);
            return ball;
        }

        // A drop; the next ball comes 2 s later.
        internal static Ball Drop(float x)
        {
            Ball ball = Fire(x);
            Do("wait 2.1");
            return ball;
        }

        // Two balls dropped, the second landing on the first (merging when their powers match).
        internal static Ball[] LandTwo()
        {
            Ball first = Drop(0), second = Drop(700);
            EngineLoop.Collide(second.gameObject, first.gameObject);
            Do("wait 2.5");
            return Balls.Where(b => b.isFire).ToArray();
        }

        // A ball of the given power resting on the board, as a saved board restores it.
        internal static Ball Place(int power, float x)
        {
            Game.CreatSaveBall(x, 330, 0, power, 0, 0, 0);
            Do("wait 0.6");
            return Balls.Last(b => b.isFire && b.powerNum == power);
        }

        // The random-ball prop dropped onto a resting ball: it takes that ball's power and they merge.
        internal static void MergeInto(Ball resting)
        {
            Model.SetPropBall_Fuse(1);
            Do("click ContextView/CanvasUI/Menu/ScreenAdaption_Menu_DownLeft/RandomBallBtn");
            Assert.Equal(BuffTypeEnum.randomBuffType, Aimed.buffType);
            EngineLoop.Collide(Fire(360).gameObject, resting.gameObject);
            Do("wait 1");
        }

        // One Ball2k message to the stand-in server as this player (or another's token); the reply's data.
        internal static JsonNode Post(string type, string data = "{}", string token = null)
        {
            Start();
            using var client = new HttpClient();
            var body = new StringContent("[{\"type\":\"" + type + "\",\"data\":" + data + "}]", Encoding.UTF8);
            string url = "http://127.0.0.1:" + Scene.Server.Port + "/api/messages?accessToken=" + (token ?? AccessTokenHolder.AccessToken);
            return JsonNode.Parse(client.PostAsync(url, body).Result.Content.ReadAsStringAsync().Result)[0]["data"];
        }

        // A red envelope the server gives for staying in the game, opened through the game's sender.
        internal static void CollectRedEnvelope()
        {
            string token = (string)Post("redHong_m103002", "{\"redPacketType\":2}")["redPacketToken"];
            int times = Player.getTimes;
            StrangeIocUtils.GetInstance<Ball2kMessageSender>().SengBall_openBall(token);
            Assert.True(Until(() => Player.getTimes > times));
        }
    }
}
