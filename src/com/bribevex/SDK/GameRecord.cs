/*
 * Each record is read once in the constructor and changed in memory through its fields. Nothing is
 * stored until SaveSystem or Save writes it under its own key and flushes PlayerPrefs.
 */
using System;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// The player's saved settings and role data, kept in PlayerPrefs as JSON.
    /// </summary>
    public class GameRecord
    {
        [Serializable]
        public class SystemRecord
        {
            public bool IsMusicOn = true;
            public bool IsSoundEffectOn = true;
        }

        [Serializable]
        public class RoleRecord
        {
            public bool FirstRedPacketIsGet;
            public int DefaultGuangBoInfoIndex;
            public string playerInfo;
        }

        private const string SystemKey = "GameRecord.System";
        private const string RoleKey = "GameRecord.Role";

        public SystemRecord System { get; private set; }
        public RoleRecord Role { get; private set; }

        public GameRecord()
        {
            System = Read<SystemRecord>(SystemKey);
            Role = Read<RoleRecord>(RoleKey);
        }

        public void SaveSystem()
        {
            PlayerPrefs.SetString(SystemKey, JsonUtility.ToJson(System));
            PlayerPrefs.Save();
        }

        // Saves the role data and the settings.
        public void Save()
        {
            // Role is written here without a flush. The SaveSystem call that follows flushes both
            // records.
            PlayerPrefs.SetString(RoleKey, JsonUtility.ToJson(Role));
            SaveSystem();
        }

        private static T Read<T>(string key) where T : new()
        {
            string json = PlayerPrefs.GetString(key, string.Empty);
            // A missing or empty key yields a fresh record with its defaults, so music and sound
            // effects start on.
            return string.IsNullOrEmpty(json) ? new T() : JsonUtility.FromJson<T>(json);
        }
    }
}
