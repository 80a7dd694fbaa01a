/*
 * Wraps Unity's PlayerPrefs behind the shared singleton. Reads pass the key and default straight
 * through. Each setter stores the value and writes all prefs to disk with PlayerPrefs.Save only
 * when asked.
 */
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.ALocalStorage
{
    /// <summary>
    /// The game's access to PlayerPrefs; a set with save = true writes the prefs out at once.
    /// </summary>
    public class PlayerPrefsSystem : Singleton<PlayerPrefsSystem>
    {
        public bool HasPref(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public string GetString(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public void SetString(string key, string value, bool save)
        {
            PlayerPrefs.SetString(key, value);
            // Passing save = false leaves the value in memory until a later Save, so a batch of
            // sets can end with a single saving call.
            if (save)
            {
                PlayerPrefs.Save();
            }
        }

        public void SetInt(string key, int value, bool save)
        {
            PlayerPrefs.SetInt(key, value);
            if (save)
            {
                PlayerPrefs.Save();
            }
        }
    }
}
