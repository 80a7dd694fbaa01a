using System.Collections.Generic;
using com.bribevex.Context.Game.GuangBo;
using com.bribevex.Context.Game.Player;
using com.bribevex.Context.Game.RedPacket;
using com.bribevex.Context.Game.Scene;
using com.bribevex.Context.Game.Tower;
using com.bribevex.Context.UI;

namespace com.bribevex.Common
{
    /// <summary>
    /// Runs the IModelSingleton lifecycle on every model of the game. The boot calls each step at
    /// the moment its name says.
    /// </summary>
    public static class ModelManager
    {
        private static List<IModelSingleton> _models;

        private static List<IModelSingleton> Models
        {
            get
            {
                return _models ?? (_models = new List<IModelSingleton>
                {
                    Singleton<ActivityModel>.Instance,
                    Singleton<GuangBoModel>.Instance,
                    Singleton<PlayerModel>.Instance,
                    Singleton<RedPacketModel>.Instance,
                    Singleton<SceneModel>.Instance,
                    Singleton<TowerModel>.Instance,
                    Singleton<UIModel>.Instance,
                });
            }
        }

        // After the managers exist, before the first scene change.
        public static void Init()
        {
            Models.ForEach(m => m.Init());
        }

        // After the tables and configs are loaded.
        public static void OnLoadData()
        {
            Models.ForEach(m => m.OnLoadData());
        }

        // After the handling of the login reply.
        public static void OnHumanLogin()
        {
            Models.ForEach(m => m.OnHumanLogin());
        }

        public static void OnHumanLoginAfter()
        {
            Models.ForEach(m => m.OnHumanLoginAfter());
        }

        // Once the change to the hall scene has ended.
        public static void AfterEnterHallScene()
        {
            Models.ForEach(m => m.AfterEnterHallScene());
        }

        // Every frame.
        public static void Tick(float deltaTimeInSecond)
        {
            Models.ForEach(m => m.Tick(deltaTimeInSecond));
        }

        // On quit or before a new login.
        public static void Clear()
        {
            Models.ForEach(m => m.Clear());
        }
    }
}
