namespace Mmo
{
    /// <summary>
    /// 环境
    /// </summary>
    public interface IEnvironment : IPropertyResolver
    {
    }
}
