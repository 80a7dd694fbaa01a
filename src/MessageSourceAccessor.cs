using System;

/// <summary>
/// Looks messages up in the current locale and fills their {0}-style arguments.
/// </summary>
public class MessageSourceAccessor
{
    private readonly StaticMessageSource _messageSource;
    private readonly string _defaultLocale;

    /// <summary>
    /// With no default locale, the player's saved locale is used at each lookup.
    /// </summary>
    public MessageSourceAccessor(StaticMessageSource messageSource, string defaultLocale)
    {
        _messageSource = messageSource;
        _defaultLocale = defaultLocale;
    }

    public string Locale
    {
        get
        {
            if (_defaultLocale != null)
            {
                return _defaultLocale;
            }
            return Model.instance != null ? Model.instance.GetLocale() : global::Locale.SIMPLIFIED_CHINESE;
        }
    }

    /// <summary>
    /// An unknown code is returned as it is, so text passed in place of a code still shows.
    /// </summary>
    public string GetMessage(string code, params object[] args)
    {
        string msg = _messageSource.GetMessage(code, Locale) ?? code;
        if (args == null || args.Length == 0)
        {
            return msg;
        }
        try
        {
            return string.Format(msg, args);
        }
        catch (FormatException)
        {
            return msg;
        }
    }
}
