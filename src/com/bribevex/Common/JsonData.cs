using System;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// Base of the game's JSON config files (Resources/&lt;path&gt;.json as a TextAsset). Not LitJson's
    /// JsonData: public fields of the subclass are filled from the file's keys.
    /// </summary>
    [Serializable]
    public abstract class JsonData
    {
        /// <summary>
        /// A missing file is logged and gives the subclass's defaults.
        /// </summary>
        public static T Load<T>(string path) where T : JsonData, new()
        {
            string text = ReadText(path);
            return text == null ? new T() : LitJson.JsonMapper.ToObject<T>(text);
        }

        /// <summary>
        /// The text of a TextAsset under Resources, path without extension; null when absent.
        /// </summary>
        public static string ReadText(string path)
        {
            TextAsset asset = Resources.Load<TextAsset>(path);
            if (asset == null)
            {
                LogManager.LogError("找不到配置文件: ", path);
                return null;
            }
            return asset.text;
        }
    }
}
