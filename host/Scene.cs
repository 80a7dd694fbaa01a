// "The scene" that Unity would load: the root objects and the game's components on them, as placeholders
// for the content the missing scene file holds. Components are named, so a part not in the build is left out.
using System;
using System.Reflection;
using GameServerStandIn;
using UnityEngine;

namespace Host
{
    public static class Scene
    {
        // path, tag, component of the game on it
        static readonly string[][] Objects =
        {
            new[] { "Main Camera", "MainCamera", null },
            new[] { "GameRoot", null, "com.bribevex.GameRoot" },
            new[] { "ContextView", "ContextView", "SignalsRoot" },
            new[] { "ContextView/ScriptsController", "ScriptsController", "GameView" },
            new[] { "ContextView/CanvasBg", "CanvasBg", null },
            new[] { "ContextView/CanvasBgOld", "CanvasBgOld", null },
            new[] { "ContextView/CanvasGame", "CanvasGame", null },
            new[] { "ContextView/CanvasGame/GameSpart", "GameSpart", null },
            new[] { "ContextView/CanvasGame/BallLine", null, "BallLineDg" },
            new[] { "ContextView/CanvasGameOld", "CanvasGameOld", null },
            new[] { "ContextView/CheckLayer", "CheckLayer", null },
            new[] { "ContextView/CheckLayer/CheckPoint1", null, "CheckPointScript" },
            new[] { "ContextView/CheckLayer/CheckPoint2", null, "CheckPointScript" },
            new[] { "ContextView/CheckLayer/CheckPoint3", null, "CheckPointScript" },
            new[] { "ContextView/UnderLeft", "UnderLeft", null },
            new[] { "ContextView/UnderRight", "UnderRight", null },
            new[] { "ContextView/LockRing", "LockRing", null },
            new[] { "ContextView/GameCamera", "GameCamera", null },
            new[] { "ContextView/CanvasUI", "CanvasUI", "UnityEngine.Canvas" },
            new[] { "ContextView/CanvasUI/Menu", null, "MenuView" },
            new[] { "ContextView/CanvasUI/NewMenu", null, "NewMenuView" },
            new[] { "ContextView/CanvasUI/TopUI", null, "TopUIView" },
            new[] { "ContextView/CanvasUI/TipsUI", null, "TipsUIView" },
            new[] { "ContextView/CanvasUI/SystemUI", null, "SystemUIView" },
            new[] { "ContextView/CanvasUI/KeyBoxUI", null, "KeyBoxUIView" },
            new[] { "ContextView/CanvasUI/ShopUI", null, "ShopUIView" },
            new[] { "ContextView/CanvasUI/NewShopUI", null, "NewShopUIView" },
            new[] { "ContextView/CanvasUI/BoxTxUI", null, "BoxTxUIView" },
            new[] { "ContextView/CanvasUI/BoxGiftUI", null, "BoxGiftAdUIView" },
            new[] { "ContextView/CanvasUI/LevelUpUI", null, "LevelUpUIView" },
            new[] { "ContextView/CanvasUI/OverUI", null, "OverUIView" },
            new[] { "ContextView/CanvasUI/FullLevelNowCoinUI", null, "BoxFullLevelNowCoinUIView" },
            new[] { "ContextView/CanvasUI/TurnUI", null, "TurnUIView" },
            new[] { "ContextView/CanvasUI/LotteryView", null, "RedLottery.LotteryView" },
            new[] { "ContextView/CanvasUI/ArenaView", null, "RedArena.ArenaView" },
        };

        // The stand-in game server, on the port of the GAME_SERVER_URL setting.
        public static GameServer Server { get; private set; }

        public static void Load()
        {
            if (Server == null)
            {
                Server = new GameServer();
                Server.Start(GameServer.ConfiguredPort());
            }
            foreach (string[] item in Objects)
            {
                GameObject go = Make(item[0]);
                if (item[1] != null)
                {
                    go.tag = item[1];
                }
                if (item[2] != null)
                {
                    Type type = Assembly.Load("Game").GetType(item[2]) ?? typeof(GameObject).Assembly.GetType(item[2]);
                    if (type == null)
                    {
                        Console.WriteLine("scene: " + item[2] + " is not in the build");
                        continue;
                    }
                    go.AddComponent(type);
                }
            }
            EngineLoop.Step();
        }

        // Destroys the scene and everything the game made (for the next load in the same process).
        public static void Unload()
        {
            EngineLoop.Reset();
            Server.Stop();
            Server = null;
        }

        static GameObject Make(string path)
        {
            int slash = path.LastIndexOf('/');
            GameObject go = new GameObject(path.Substring(slash + 1), typeof(RectTransform));
            EngineLoop.MarkPlaceholder(go);
            if (slash >= 0)
            {
                go.transform.SetParent(Commands.Find(path.Substring(0, slash)).transform, false);
            }
            return go;
        }
    }
}
