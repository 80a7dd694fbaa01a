namespace Mmo
{
    /// <summary>
    /// 属性解析器
    /// </summary>
    public interface IPropertyResolver
    {
        /// <summary>
        /// 获取属性
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        string GetProperty(string key);
    }
}
