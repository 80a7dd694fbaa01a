/*
 * Base for a named source of properties that wraps any backing object. Subclasses supply
 * GetProperty, and a property counts as present only when its value is non-null.
 */
namespace Mmo
{
    /// <summary>
    /// 属性来源
    /// </summary>
    public abstract class PropertySource
    {
        private readonly string _name;
        private readonly object _source;


        public abstract object GetProperty(string name);

        public PropertySource(string name, object source)
        {
            _name = name;
            _source = source;
        }

        public string Name => _name;


        public object Source => _source;


        public bool ContainsProperty(string name)
        {
            // A key stored with a null value reports false here, the same as a missing key.
            return GetProperty(name) != null;
        }
    }
}
