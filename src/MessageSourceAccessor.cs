/// <summary>
/// Looks messages up in the current locale and fills their {0}-style arguments.
/// </summary>
public class MessageSourceAccessor
{
    private readonly StaticMessageSource _messageSource;

    /// <summary>
    /// The player's saved locale is used at each lookup.
    /// </summary>
    public MessageSourceAccessor(StaticMessageSource messageSource, string defaultLocale)
    {
        _messageSource = messageSource;
    }

    public string Locale
    {
        get { return Model.instance != null ? Model.instance.GetLocale() : global::Locale.SIMPLIFIED_CHINESE; }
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
        return string.Format(msg, args);
    }
}
