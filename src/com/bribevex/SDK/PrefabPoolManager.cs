using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// Prefabs loaded once from Resources by path and instantiated from there.
    /// </summary>
    public class PrefabPoolManager
    {
        public enum PrefabPriority
        {
            High,
        }

        public class PrefabPool
        {
            public string Name;
            public GameObject Prefab;
        }

        public Dictionary<string, PrefabPool> Prefabs { get; private set; }

        public PrefabPoolManager()
        {
            Prefabs = new Dictionary<string, PrefabPool>();
        }

        // A new instance of the prefab at path (null if there is none).
        public GameObject Spawn(string path, Transform parent)
        {
            PrefabPool pool;
            if (!Prefabs.TryGetValue(path, out pool))
            {
                pool = new PrefabPool { Name = path, Prefab = Resources.Load<GameObject>(path) };
                Prefabs.Add(path, pool);
            }
            return pool.Prefab == null ? null : Object.Instantiate(pool.Prefab, parent, false);
        }

        public void DeleteAllPrefabPools()
        {
            Prefabs.Clear();
        }
    }
}
