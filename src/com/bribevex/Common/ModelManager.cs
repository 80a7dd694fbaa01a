using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// Runs the IModelSingleton lifecycle on the game's models, which the boot hands to Init. The
    /// boot calls each step at the moment its name says.
    /// </summary>
    public static class ModelManager
    {
        private static readonly List<IModelSingleton> Models = new List<IModelSingleton>();

        // After the managers exist, before the first scene change.
        public static void Init(params IModelSingleton[] models)
        {
            Models.AddRange(models);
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
