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
    /// Null when the locale has no message for the code.
    /// </summary>
    public string GetMessage(string code, string locale)
    {
        string msg;
        return _messages.TryGetValue(code + "|" + locale, out msg) ? msg : null;
    }
}
