// "The scene" that Unity would load: the root objects and the game's components on them, as placeholders
// for the content the missing scene file holds. Components are named, so a part not in the build is left out.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GameServerStandIn;
using UnityEngine;
using UnityEngine.UI;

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
            new[] { "ContextView/CanvasUI", "CanvasUI", "UnityEngine.Canvas" },
            new[] { "ContextView/CanvasUI/TopUI", null, "TopUIView" },
            new[] { "ContextView/CanvasUI/Menu", null, "MenuView" },
            // The board wakes after the menu, which hears its launch checks (the key icon).
            new[] { "ContextView/ScriptsController", "ScriptsController", "GameView" },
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
            // The arena's tabs (targets, enemies), the add-ticket button's label and timer, the hands
            // (in GuessingOptionType order) and the results (in GuessingResult order).
            new[] { "ContextView/CanvasUI/ArenaView/_homeView/_tabBar/TargetTab", null, "UnityEngine.UI.Toggle" },
            new[] { "ContextView/CanvasUI/ArenaView/_homeView/_tabBar/EnemyTab", null, "UnityEngine.UI.Toggle" },
            new[] { "ContextView/CanvasUI/ArenaView/_homeView/_addTicketButton/Label", null, "UnityEngine.UI.Text" },
            new[] { "ContextView/CanvasUI/ArenaView/_homeView/_addTicketButton/Timer", null, "UnityEngine.UI.Text" },
            new[] { "ContextView/CanvasUI/ArenaView/_guessingGameView/_bottomBar/Scissors", null, "UnityEngine.UI.Toggle" },
            new[] { "ContextView/CanvasUI/ArenaView/_guessingGameView/_bottomBar/Stone", null, "UnityEngine.UI.Toggle" },
            new[] { "ContextView/CanvasUI/ArenaView/_guessingGameView/_bottomBar/Paper", null, "UnityEngine.UI.Toggle" },
            new[] { "ContextView/CanvasUI/ArenaView/_guessingGameView/_battleResult/Draw", null, null },
            new[] { "ContextView/CanvasUI/ArenaView/_guessingGameView/_battleResult/Win", null, null },
            new[] { "ContextView/CanvasUI/ArenaView/_guessingGameView/_battleResult/Loss", null, null },
            new[] { "ContextView/CanvasUI/ArenaView", null, "RedArena.ArenaView" },
            // The menu's settings panel holds its buttons.
            new[] { "ContextView/CanvasUI/Menu/settingUI/musicBtn", null, null },
            new[] { "ContextView/CanvasUI/Menu/settingUI/shockBtn", null, null },
            new[] { "ContextView/CanvasUI/Menu/settingUI/rStartBtn", null, null },
        };

        // Prefab (under Resources), child path, component: the activity icons of the main screen, the
        // withdrawal tiles' and history rows' texts (the I18nedText message is the format itself).
        static readonly string[][] PrefabParts =
        {
            new[] { "UI/TowerMain", "ActivityButtons/Turntable", "com.bribevex.Activity.Turntable" },
            new[] { "UI/TowerMain", "ActivityButtons/PhoneChip", "com.bribevex.Common.PhoneChip" },
            new[] { "UI/TowerMain", "ActivityButtons/ServerGift", "com.bribevex.Activity.ServerGift" },
            new[] { "UI/TowerMain", "ActivityButtons/VideoRedPacket", "com.bribevex.Activity.VideoRedPacket" },
            new[] { "UI/TowerMain", "ActivityButtons/LevelRedPacket", "com.bribevex.Activity.LevelRedPacket" },
            new[] { "MyPrefabs/TriangleUI/TriangleItem", "TriangleLevelText", "I18nedText", "MessageCode", "{0}元" },
            new[] { "MyPrefabs/TriangleUI/TriangleHistoryItem", "BgUp/OrderNumText", "I18nedText", "MessageCode", "订单号:{0}" },
            new[] { "MyPrefabs/TriangleUI/TriangleHistoryItem", "BgDown/DateText", "I18nedText", "MessageCode", "{0}" },
            new[] { "MyPrefabs/TriangleUI/TriangleHistoryItem", "BgDown/NowCoinNumText", "I18nedText", "MessageCode", "{0}元" },
        };

        // Parts of prefabs that their screens show on demand.
        static readonly string[][] HiddenPrefabParts =
        {
            new[] { "UI/TowerMain", "Top/Setting" },
            new[] { "UI/TiXian", "Bg/MoneyNotEnough" },
            new[] { "UI/GetRedCoin", "Bg/CloseBtn" },
            new[] { "UI/GetPaperCoin", "Bg/CloseBtn" },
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
                made[i] = Content(Objects[i][0]).gameObject;
                made[i].tag = Objects[i][1] ?? made[i].tag;
            }
            foreach (string[] part in PrefabParts)
            {
                Component c = Part(Resources.Load<GameObject>(part[0]).transform.Find(part[1]).gameObject, part[2]);
                if (c != null && part.Length > 3)
                {
                    Set(c, part[3], part[4]);
                }
            }
            foreach (string[] part in HiddenPrefabParts)
            {
                Resources.Load<GameObject>(part[0]).transform.Find(part[1]).gameObject.SetActive(false);
            }
            Prefabs();
            // The arena's tabs are one group: one is on at a time.
            ToggleGroup tabs = Content("ContextView/CanvasUI/ArenaView/_homeView/_tabBar").gameObject.AddComponent<ToggleGroup>();
            foreach (string tab in new[] { "TargetTab", "EnemyTab" })
            {
                tabs.transform.Find(tab).GetComponent<Toggle>().group = tabs;
            }
            for (int i = 0; i < Objects.Length; i++)
            {
                if (Objects[i][2] != null)
                {
                    Part(made[i], Objects[i][2]);
                }
            }
            Serialized();
            // The key box chest prefab: its Bg is content without a Button (KeyBoxItemData adds its own).
            GameObject chestBg = new GameObject("Bg", typeof(RectTransform));
            chestBg.transform.SetParent(Resources.Load<GameObject>("MyPrefabs/KeyBoxUI/KeyBoxItem").transform, false);
            foreach (string part in new[] { "Box", "ShowReward" })
                EngineLoop.MarkPlaceholder(new GameObject(part, typeof(RectTransform)) { transform = { parent = chestBg.transform } });
            // Children the game reaches by index: the key box's three key icons; the shop's item lists,
            // a heading, then slots of item/button {icon, frame, lock}.
            for (int i = 1; i <= 3; i++)
                Content("ContextView/CanvasUI/KeyBoxUI/ScreenAdaption_OverUI_Center/BtnCon/ChoiceCon/KeyListCon/Key" + i);
            foreach (string list in new[] { "itemSelect", "itemSelect3" })
                for (int i = 0; i <= 6; i++)
                    foreach (string part in new[] { "icon", "frame", "lock" })
                        Content("ContextView/CanvasUI/NewShopUI/Bg/center/" + list + "/Slot" + i + "/Item/Button/" + part);
            // The check points are trigger zones.
            foreach (Transform point in Commands.Find("ContextView/CheckLayer").transform)
            {
                point.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            }
            EngineLoop.Step();
            // The popups wait hidden (their mediators registered on Awake), and so do the parts their views show later.
            foreach (string popup in new[] { "KeyBoxUI", "ShopUI", "NewShopUI", "BoxTxUI", "BoxGiftUI", "LevelUpUI", "OverUI", "FullLevelNowCoinUI", "TurnUI",
                "NewMenu/BoxGiftUI", "Menu/ScreenAdaption_Menu_Center/CircleCon/CircleBtn", "BoxTxUI/ScreenAdaption_Triangle_Center/InfoCon",
                "BoxTxUI/ScreenAdaption_Triangle_Center/GetSuccCon", "BoxTxUI/ScreenAdaption_Triangle_Center_History/HistooryCon", "BoxTxUI/HistoryBg",
                "Menu/settingUI" })
                Content("ContextView/CanvasUI/" + popup).gameObject.SetActive(false);
        }

        // Destroys the scene and everything the game made (for the next load in the same process).
        public static void Unload()
        {
            EngineLoop.Reset();
            Server.Stop();
            Server = null;
        }

        // The level-clear canvases tagged as the scene's ones; the ball with its tag and two materials
        // (colour and pattern, number); the floor and walls of the board and of the level-clear board.
        static void Prefabs()
        {
            (Resources.Load("MyPrefabs/CanvasBgPrefabs") as GameObject).tag = "CanvasBg";
            GameObject game = Resources.Load<GameObject>("MyPrefabs/CanvasGamePrefabs");
            game.tag = "CanvasGame";
            foreach (string part in new[] { "GameSpart", "UnderLeft", "UnderRight", "LockRing" })
            {
                game.transform.Find(part).tag = part;
            }
            Transform gem = Resources.Load<GameObject>("MyPrefabs/Ball/Ball").transform.Find("Ball_Gem_0");
            gem.tag = "Ball";
            gem.GetComponent<MeshRenderer>().materials = new[] { new Material((Shader)null), new Material((Shader)null) };
            foreach (Transform canvas in new[] { game.transform, Content("ContextView/CanvasGame") })
            {
                if (!canvas.Cast<Transform>().Any(t => t.name == "Floor"))
                {
                    foreach (string part in new[] { "Floor", "WallLeft", "WallRight" })
                    {
                        new GameObject(part, typeof(MeshCollider)) { tag = part == "Floor" ? "Untagged" : "Wall" }.transform.SetParent(canvas, false);
                    }
                }
            }
        }

        // Serialized values of the scene's components and their prefabs: the arena rows' record types
        // (targets 1, defence 2), the hands' sprites, the lottery rows' looks by state, the menu's skins.
        static void Serialized()
        {
            Component home = Part(Content("ContextView/CanvasUI/ArenaView/_homeView").gameObject, "RedArena.ArenaHomeView");
            Component history = Part(Content("ContextView/CanvasUI/ArenaView/_attackHistoryView").gameObject, "RedArena.AttackHistoryView");
            if (home != null)
            {
                Set(Row(home, "_targetUserList", "_itemPrefab", "RedArena.TargetListItemView"), "_recordType", RedArena.ArenaConsts.RecordTypeTarget);
                Set(Row(home, "_defenseRecordList", "_itemPrefab", "RedArena.TargetListItemView"), "_recordType", RedArena.ArenaConsts.RecordTypeDefense);
                Row(history, "_attackRecordList", "_itemPrefab", "RedArena.TargetListItemView");
                Set(Part(Content("ContextView/CanvasUI/ArenaView/_guessingGameView").gameObject, "RedArena.GuessingGameView"), "_armSprites",
                    Array.ConvertAll(new[] { "Scissors", "Stone", "Paper" }, Resources.Load<Sprite>));
            }
            Component lottery = Part(Content("ContextView/CanvasUI/LotteryView/_homeView").gameObject, "RedLottery.HomeView");
            if (lottery != null)
            {
                Component row = Row(lottery, "_questItemList", "_childPrefab", "RedLottery.QuestListItemView");
                Set(row, "_questStateSprites", Array.ConvertAll(new[] { "quest_wait", "quest_open", "quest_done" }, Resources.Load<Sprite>));
                Set(row, "_buttonStateSprites", Array.ConvertAll(new[] { "button_off", "button_on", "button_done" }, Resources.Load<Sprite>));
                Set(row, "_textStateColors", new[] { new Color(0.6f, 0.6f, 0.6f), Color.white, new Color(1f, 0.9f, 0.3f) });
            }
            Component menu = Part(Content("ContextView/CanvasUI/Menu").gameObject, "MenuView");
            Set(menu, "musicSkins", new List<Sprite> { Resources.Load<Sprite>("music_on"), Resources.Load<Sprite>("music_off") });
            Set(menu, "shockSkins", new List<Sprite> { Resources.Load<Sprite>("shock_off"), Resources.Load<Sprite>("shock_on") });
        }

        // The component of the named type on a placeholder (added as its content), or null if not in the build.
        static Component Part(GameObject go, string typeName)
        {
            Type type = Assembly.Load("Game").GetType(typeName) ?? typeof(GameObject).Assembly.GetType(typeName);
            if (type == null)
            {
                Console.WriteLine("scene: " + typeName + " is not in the build");
                return null;
            }
            return go.GetComponent(type);
        }

        // The row component on the item prefab of a list held in a field of owner.
        static Component Row(Component owner, string list, string prefab, string row)
        {
            Component uiList = (Component)Field(owner, list).GetValue(owner);
            return Part((GameObject)Field(uiList, prefab).GetValue(uiList), row);
        }

        static void Set(Component owner, string field, object value)
        {
            if (owner != null)
            {
                Field(owner, field).SetValue(owner, value);
            }
        }

        static FieldInfo Field(Component owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        // The object at a path of the scene, made where the scene's placeholder content lacks it.
        static Transform Content(string path)
        {
            string[] parts = path.Split(new[] { '/' }, 2);
            GameObject root = Commands.Find(parts[0]);
            if (root == null)
            {
                root = new GameObject(parts[0], typeof(RectTransform));
                EngineLoop.MarkPlaceholder(root);
            }
            return parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
        }
    }
}
