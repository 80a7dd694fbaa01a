using System.Collections.Generic;

/// <summary>
/// Messages held in memory by code and locale.
/// </summary>
public class StaticMessageSource
{
    private readonly Dictionary<string, string> _messages = new Dictionary<string, string>();

    public void AddMessage(string code, string locale, string msg)
    {
        _messages[code + "|" + locale] = msg;
    }

    /// <summary>
    /// A code missing in the locale falls back to simplified Chinese, the table's main column;
    /// null when neither has it.
    /// </summary>
    public string GetMessage(string code, string locale)
    {
        string msg;
        if (_messages.TryGetValue(code + "|" + locale, out msg))
        {
            return msg;
        }
        return _messages.TryGetValue(code + "|" + Locale.SIMPLIFIED_CHINESE, out msg) ? msg : null;
    }
}
