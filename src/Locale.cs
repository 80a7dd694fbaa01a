/// <summary>
/// The two locales the strings table carries (zhcnValue and enValue).
/// </summary>
public static class Locale
{
    public const string ENGLISH = "en";
    public const string SIMPLIFIED_CHINESE = "zh-CN";
}
