using System.Reflection;

namespace Mmo
{
    /// <summary>
    /// Property copies between beans by name.
    /// </summary>
    public static class BeanUtils
    {
        /// <summary>
        /// Copies each readable property of source to the writable property of target with the
        /// same name, converting the value to the target's type. Values that are null or do not
        /// convert leave the target property as it is.
        /// </summary>
        public static void CopyProperties(object source, object target, bool ignoreCase)
        {
            var flags = BindingFlags.Public | BindingFlags.Instance | (ignoreCase ? BindingFlags.IgnoreCase : 0);
            foreach (PropertyInfo sourceProperty in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                PropertyInfo targetProperty = target.GetType().GetProperty(sourceProperty.Name, flags);
                if (!sourceProperty.CanRead || targetProperty == null || !targetProperty.CanWrite)
                {
                    continue;
                }
                object value = ConvertUtils.ConvertTo(sourceProperty.GetValue(source), targetProperty.PropertyType);
                if (value != null)
                {
                    targetProperty.SetValue(target, value);
                }
            }
        }
    }
}
