using System.Collections.Generic;
using UnityEngine.UI;

namespace com.bribevex.Common
{
    /// <summary>
    /// Localized contents from Config/Language, keyed by id ("44007") or by name ("GOLD").
    /// </summary>
    public static class LanguageManager
    {
        private static Dictionary<string, string> _contents;

        private static Dictionary<string, string> Contents
        {
            get
            {
                if (_contents == null)
                {
                    string text = JsonData.ReadText("Config/Language");
                    _contents = text == null ? new Dictionary<string, string>() : LitJson.JsonMapper.ToObject<Dictionary<string, string>>(text);
                }
                return _contents;
            }
        }

        /// <summary>
        /// A missing id gives the id itself.
        /// </summary>
        public static string ToContent(int id)
        {
            return ToContent(id.ToString());
        }

        /// <summary>
        /// Shows content, or its localized text when content is a key of the language file.
        /// </summary>
        public static void SetText(Text text, string content)
        {
            if (text != null)
            {
                text.text = ToContent(content);
            }
        }

        private static string ToContent(string key)
        {
            return key != null && Contents.TryGetValue(key, out string content) ? content : key;
        }
    }
}
