/*
 * A property source backed by a non-generic dictionary: a lookup returns null for a key the
 * dictionary lacks, and the property names are its keys copied into a string array.
 */
using System.Collections;

namespace Mmo
{
    public class MapPropertySource : EnumerablePropertySource
    {
        public MapPropertySource(string name, IDictionary source) : base(name, source)
        {
        }

        public override object GetProperty(string name)
        {
            IDictionary t = (IDictionary) Source;
            return t.Contains(name) ? t[name] : null;
        }

        public override string[] GetPropertyNames()
        {
            // The keys are converted one by one to string by CollectionUtils.ToArray, and the
            // result is then cast back to string[].
            return (string[]) CollectionUtils.ToArray(((IDictionary) Source).Keys, typeof(string));
        }
    }
}
