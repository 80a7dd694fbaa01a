/*
 * Resolves a key by walking the property sources in order and converting the first non-null value
 * to the requested type with ConvertUtils.
 */
namespace Mmo
{
    /// <summary>
    /// 属性来源解析器
    /// </summary>
    public class PropertySourcesPropertyResolver
    {
        private readonly PropertySources _propertySources;

        public PropertySourcesPropertyResolver(PropertySources propertySources)
        {
            _propertySources = propertySources;
        }


        public string GetProperty(string key)
        {
            return GetPropertyAs<string>(key);
        }

        public T GetProperty<T>(string key)
        {
            return GetPropertyAs<T>(key);
        }

        private T GetPropertyAs<T>(string key)
        {
            if (_propertySources != null)
            {
                foreach (var propertySource in _propertySources)
                {
                    var v = propertySource.GetProperty(key);
                    // Sources are tried in list order, so with [qa, default] a key present in both
                    // resolves to qa; a null value falls through to the next source.
                    if (v != null)
                    {
                        return ConvertUtils.ConvertTo<T>(v);
                    }
                }
            }

            // No sources or no match gives default(T), which is null for string and 0 for int.
            return default;
        }
    }
}
