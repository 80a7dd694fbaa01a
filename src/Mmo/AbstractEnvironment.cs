/*
 * Holds an ordered set of property sources and a resolver built over that same set. Sources added
 * later through propertySources are therefore seen by every GetProperty call without rebuilding
 * the resolver. It also keeps the active profile names, without duplicates, in the order given.
 */
using System.Collections.Generic;

namespace Mmo
{
    public abstract class AbstractEnvironment : IEnvironment
    {
        readonly MutablePropertySources _propertySources;

        readonly PropertySourcesPropertyResolver _propertyResolver;

        readonly IList<string> _activeProfiles = new List<string>();

        public AbstractEnvironment()
        {
            _propertySources = new MutablePropertySources();
            // The resolver stores a reference to this same collection, so later AddFirst or
            // AddLast calls change lookup results at once.
            _propertyResolver = new PropertySourcesPropertyResolver(_propertySources);
        }

        public MutablePropertySources propertySources => _propertySources;

        /// <summary>
        /// Replaces the previous list, and a repeated name keeps only its first position: ("dev",
        /// "qa", "dev") becomes ["dev", "qa"].
        /// </summary>
        public void SetActiveProfiles(params string[] profiles)
        {
            _activeProfiles.Clear();
            foreach (var profile in profiles)
            {
                if (!_activeProfiles.Contains(profile))
                {
                    _activeProfiles.Add(profile);
                }
            }
        }

        /// <summary>
        /// Returns a new array each time, so callers cannot change the stored profile list through
        /// it.
        /// </summary>
        public string[] ActiveProfiles => CollectionUtils.ToArray<string>(_activeProfiles);


        public string this[string key] => GetProperty(key);

        public string GetProperty(string key)
        {
            return _propertyResolver.GetProperty(key);
        }

        public T GetProperty<T>(string key)
        {
            return _propertyResolver.GetProperty<T>(key);
        }
    }
}
