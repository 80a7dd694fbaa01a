using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// Game texts from Config/TextDict ({"Key": "text with {0} places"}).
    /// </summary>
    public class TextDict
    {
        private readonly Dictionary<string, string> _texts;

        public TextDict()
        {
            string text = JsonData.ReadText("Config/TextDict");
            _texts = text == null ? new Dictionary<string, string>() : LitJson.JsonMapper.ToObject<Dictionary<string, string>>(text);
        }

        /// <summary>
        /// With no args the text comes back unformatted, so callers may string.Format it
        /// themselves. A missing key gives the key's name.
        /// </summary>
        public string GetString(TextDictType type, params object[] args)
        {
            if (!_texts.TryGetValue(type.ToString(), out string text))
            {
                LogManager.LogWarning("TextDict has no text: ", type);
                return type.ToString();
            }
            return args == null || args.Length == 0 ? text : string.Format(text, args);
        }
    }
}
