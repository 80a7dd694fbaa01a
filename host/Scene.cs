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
        // path, tag, component on it (the game's, else the engine's)
        static readonly string[][] Objects =
        {
            new[] { "Main Camera", "MainCamera", "UnityEngine.Camera" },
            new[] { "ContextView", "ContextView", "SignalsRoot" },
            new[] { "GameRoot", null, "com.bribevex.GameRoot" },
            new[] { "ContextView/CanvasBg", "CanvasBg", null },
            new[] { "ContextView/CanvasGame", "CanvasGame", null },
            new[] { "ContextView/CanvasGame/GameSpart", "GameSpart", null },
            new[] { "ContextView/CanvasGame/BallLine", null, "BallLineDg" },
            new[] { "ContextView/CheckLayer", "CheckLayer", null },
            new[] { "ContextView/CheckLayer/CheckPoint1", null, "CheckPointScript" },
            new[] { "ContextView/CheckLayer/CheckPoint2", null, "CheckPointScript" },
            new[] { "ContextView/CheckLayer/CheckPoint3", null, "CheckPointScript" },
            new[] { "ContextView/UnderLeft", "UnderLeft", null },
            new[] { "ContextView/UnderRight", "UnderRight", null },
            new[] { "ContextView/LockRing", "LockRing", null },
            new[] { "ContextView/GameCamera", "GameCamera", null },
            new[] { "ContextView/ScriptsController", "ScriptsController", "GameView" },
            new[] { "ContextView/CanvasUI", "CanvasUI", "UnityEngine.Canvas" },
            new[] { "ContextView/CanvasUI/TopUI", null, "TopUIView" },
            new[] { "ContextView/CanvasUI/Menu", null, "MenuView" },
            new[] { "ContextView/CanvasUI/NewMenu", null, "NewMenuView" },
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
                DateTime start = DateTime.Now;
                GameServer.Clock = () => start.AddSeconds(Time.time);
                Server = new GameServer();
                Server.Start(GameServer.ConfiguredPort());
            }
            // As Unity loads a scene: every object first, then their components wake.
            var made = new GameObject[Objects.Length];
            for (int i = 0; i < Objects.Length; i++)
            {
                made[i] = Make(Objects[i][0]);
                made[i].tag = Objects[i][1] ?? made[i].tag;
            }
            for (int i = 0; i < Objects.Length; i++)
            {
                string[] item = Objects[i];
                GameObject go = made[i];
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
            // The key box chest prefab: its Bg is content without a Button (KeyBoxItemData adds its own).
            GameObject chestBg = new GameObject("Bg", typeof(RectTransform));
            chestBg.transform.SetParent(Resources.Load<GameObject>("MyPrefabs/KeyBoxUI/KeyBoxItem").transform, false);
            foreach (string part in new[] { "Box", "ShowReward" })
                EngineLoop.MarkPlaceholder(new GameObject(part, typeof(RectTransform)) { transform = { parent = chestBg.transform } });
            // Children the game reaches by index: the key box's three key icons; the shop's item lists,
            // a heading, then slots of item/button {icon, frame, lock}.
            for (int i = 1; i <= 3; i++)
                Commands.Find("ContextView/CanvasUI/KeyBoxUI/ScreenAdaption_OverUI_Center/BtnCon/ChoiceCon/KeyListCon/Key" + i);
            foreach (string list in new[] { "itemSelect", "itemSelect3" })
                for (int i = 0; i <= 6; i++)
                    foreach (string part in new[] { "icon", "frame", "lock" })
                        Commands.Find("ContextView/CanvasUI/NewShopUI/Bg/center/" + list + "/Slot" + i + "/Item/Button/" + part);
            // The check points are trigger zones.
            foreach (Transform point in Commands.Find("ContextView/CheckLayer").transform)
            {
                point.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            }
            EngineLoop.Step();
            // The popups wait hidden (their mediators registered on Awake), and so do the parts their views show later.
            foreach (string popup in new[] { "KeyBoxUI", "ShopUI", "NewShopUI", "BoxTxUI", "BoxGiftUI", "LevelUpUI", "OverUI", "FullLevelNowCoinUI", "TurnUI",
                "NewMenu/BoxGiftUI", "Menu/ScreenAdaption_Menu_Center/CircleCon/CircleBtn", "BoxTxUI/ScreenAdaption_Triangle_Center/InfoCon",
                "BoxTxUI/ScreenAdaption_Triangle_Center/GetSuccCon", "BoxTxUI/ScreenAdaption_Triangle_Center_History/HistooryCon", "BoxTxUI/HistoryBg" })
                Commands.Find("ContextView/CanvasUI/" + popup).SetActive(false);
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
