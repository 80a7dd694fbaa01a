using System;
using System.Collections.Generic;
using System.Reflection;

namespace com.bribevex.Common
{
    /// <summary>
    /// Runs the IModelSingleton lifecycle on every model of the game: each class that implements
    /// IModelSingleton, through its Singleton Instance, in name order. The boot calls each step at
    /// the moment its name says.
    /// </summary>
    public static class ModelManager
    {
        private static List<IModelSingleton> _models;

        private static List<IModelSingleton> Models
        {
            get
            {
                if (_models == null)
                {
                    var types = new List<Type>();
                    foreach (var type in typeof(IModelSingleton).Assembly.GetTypes())
                    {
                        if (type.IsClass && !type.IsAbstract && typeof(IModelSingleton).IsAssignableFrom(type))
                        {
                            types.Add(type);
                        }
                    }
                    types.Sort((a, b) => string.CompareOrdinal(a.FullName, b.FullName));

                    _models = new List<IModelSingleton>();
                    foreach (var type in types)
                    {
                        var instance = type.GetProperty("Instance",
                            BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
                        if (instance != null)
                        {
                            _models.Add((IModelSingleton) instance.GetValue(null));
                        }
                    }
                }
                return _models;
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

        // Around the handling of the login reply.
        public static void OnHumanLoginBefore()
        {
            Models.ForEach(m => m.OnHumanLoginBefore());
        }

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
