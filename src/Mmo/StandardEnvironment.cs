namespace Mmo
{
    /// <summary>
    /// 标准环境
    /// </summary>
    public class StandardEnvironment : AbstractEnvironment
    {
    }
}
