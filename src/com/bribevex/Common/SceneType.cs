namespace com.bribevex.Common
{
    /// <summary>
    /// Kind of a scene (TableTemplateScene.SceneType).
    /// </summary>
    public enum SceneType
    {
        Login = 1,
        Hall = 2,
    }
}
