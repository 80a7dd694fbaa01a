// Stand-in for Unity's UnityEngine.PlayerPrefs: int/float/string keys kept in playerprefs.json in the data folder
// (Application.persistentDataPath), written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        static Store Loaded
        {
            get
            {
                string path = FilePath;
                if (store == null || loadedFrom != path)
                {
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
                    loadedFrom = path;
                }
                return store;
            }
        }

        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Loaded)); }

        public static bool HasKey(string key) { return Loaded.ints.ContainsKey(key) || Loaded.floats.ContainsKey(key) || Loaded.strings.ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0) { return Loaded.ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Loaded.floats.TryGetValue(key, out var v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Loaded.strings.TryGetValue(key, out var v) ? v : defaultValue; }

        /// <summary>
        /// Each Set writes the whole file at once, unlike Unity, which holds changes in memory
        /// until Save or a normal quit.
        /// </summary>
        public static void SetInt(string key, int value) { DeleteOthers(key); Loaded.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { DeleteOthers(key); Loaded.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { DeleteOthers(key); Loaded.strings[key] = value; Save(); }
        static void DeleteOthers(string key) { Loaded.ints.Remove(key); Loaded.floats.Remove(key); Loaded.strings.Remove(key); }
    }
}
