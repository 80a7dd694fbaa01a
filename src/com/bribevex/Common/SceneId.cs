namespace com.bribevex.Common
{
    /// <summary>
    /// Scene ids, the keys of TableTemplateScene. 0 stays unused, so a default value is invalid.
    /// </summary>
    public enum SceneId
    {
        Login = 1,
        Hall = 2,
    }
}
