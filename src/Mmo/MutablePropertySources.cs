/*
 * Keeps property sources in an ordered list where index 0 is searched first by
 * PropertySourcesPropertyResolver. AddFirst and AddLast first remove the same source object if it
 * is already listed, so one object appears at most once. A name lookup returns the first source
 * whose Name matches.
 */
using System.Collections;
using System.Collections.Generic;

namespace Mmo
{
    public class MutablePropertySources : PropertySources
    {
        private readonly IList<PropertySource> _propertySourceList = new List<PropertySource>();

        public void AddFirst(PropertySource propertySource)
        {
            RemoveIfPresent(propertySource);
            // AddFirst(a) then AddFirst(b) gives [b, a], and calling AddFirst(a) again gives [a,
            // b].
            _propertySourceList.Insert(0, propertySource);
        }

        public void AddLast(PropertySource propertySource)
        {
            RemoveIfPresent(propertySource);
            _propertySourceList.Add(propertySource);
        }

        private void RemoveIfPresent(PropertySource propertySource)
        {
            // List.Remove returns false and changes nothing when the source is absent; two
            // different objects with the same name can both stay listed.
            _propertySourceList.Remove(propertySource);
        }

        public IEnumerator<PropertySource> GetEnumerator()
        {
            return _propertySourceList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public bool Contains(string name)
        {
            return IndexOf(name) > -1;
        }

        public PropertySource Get(string name)
        {
            int index = IndexOf(name);
            return index == -1 ? null : _propertySourceList[index];
        }

        private int IndexOf(string name)
        {
            // Starts at -1 so the first increment gives 0; names are compared with
            // ObjectUtils.NullSafeEquals.
            int i = -1;
            foreach (var propertySource in _propertySourceList)
            {
                i++;
                if (ObjectUtils.NullSafeEquals(name, propertySource.Name))
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
