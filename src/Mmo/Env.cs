/*
 * Builds one shared configuration environment on first use and answers key lookups from it. The
 * first read of sharedInstance loads JSON text assets from Resources, either one multi-profile
 * file or one file per profile, and layers each active profile's source above a default source. It
 * then records the active profiles and logs the merged result. Because the instance is cached,
 * activeProfiles and multiEnabled must be set before the first Get, GetProperties or
 * sharedInstance call. GetProperties fills fields marked with the Value attribute from the same
 * lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using LitJson;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Serialization;

namespace Mmo
{
    public class Env
    {
        /// <summary>
        /// Profiles listed later end up ahead of earlier ones in lookup order, because each is
        /// inserted at the front.
        /// </summary>
        private static string[] _activeProfiles = new string[0];

        private static IEnvironment _sharedInstance;

        private static bool _multiEnabled = true;

        public static bool multiEnabled
        {
            get => _multiEnabled;
            set => _multiEnabled = value;
        }

        public static string activeProfile
        {
            // Write-only shortcut that replaces the whole profile list with a single profile.
            set => activeProfiles = new string[] {value};
        }


        public static string[] activeProfiles
        {
            get => _activeProfiles;
            set => _activeProfiles = value;
        }

        public static IEnvironment sharedInstance
        {
            get
            {
                // Created once on the first read; the first caller pays for the resource loading
                // and the log dump.
                if (_sharedInstance == null)
                {
                    _sharedInstance = NewInstance();
                }

                return _sharedInstance;
            }
        }


        public static string Get(string key)
        {
            return sharedInstance.GetProperty(key);
        }

        public static T GetProperties<T>()
        {
            var t = typeof(T);
            // T needs a public parameterless constructor for Activator.CreateInstance.
            var instance = (T) Activator.CreateInstance(t);
            ReflectionUtils.DoWithFields(
                t,
                fieldInfo =>
                {
                    var attr = ReflectionUtils.GetCustomAttribute<Value>(fieldInfo, false);
                    // Only fields with a Value attribute and a non-null key are assigned, each
                    // with the string Get returns, which is null when no source has the key.
                    if (attr != null && attr.Key != null)
                    {
                        fieldInfo.SetValue(instance, Get(attr.Key));
                    }
                },
                fieldInfo => { return true; });
            return instance;
        }

        private static AbstractEnvironment NewInstance()
        {
            var environment = new StandardEnvironment();
            if (_multiEnabled)
            {
                // The asset's top-level keys are profile names, each holding an object of
                // settings, and a "default" entry is read first. With profiles ["dev", "qa"] the
                // lookup order becomes qa, dev, default, so a key set in both qa and dev resolves
                // to qa's value.
                var allProperties = LoadMultiProperties("Config/AppMulti");
                var defaultProperties = (IDictionary) allProperties["default"];
                environment.propertySources.AddFirst(new MapPropertySource("default", defaultProperties));
                foreach (var profile in _activeProfiles)
                {
                    // In this mode, a profile that does not appear in the file is passed over.
                    if (allProperties.Contains(profile))
                    {
                        var profileProperties = (IDictionary) allProperties[profile];
                        environment.propertySources.AddFirst(new MapPropertySource(profile, profileProperties));
                    }
                }
            }
            else
            {
                var prefix = "Config/App-";
                environment.propertySources.AddFirst(new MapPropertySource("default", LoadProperties(prefix + "default")));
                foreach (var profile in _activeProfiles)
                {
                    // Each active profile is read from its own asset, named by appending the
                    // profile to the prefix, as in Config/App-dev.
                    var profileProperties = LoadProperties(prefix + profile);
                    environment.propertySources.AddFirst(new MapPropertySource(profile, profileProperties));
                }
            }


            // Profiles are recorded after the sources are in place, and Dump runs before the
            // instance is returned so the log shows the merged state.
            environment.SetActiveProfiles(_activeProfiles);
            Dump(environment);
            return environment;
        }

        private static IDictionary LoadProperties(string location)
        {
            // Each top-level JSON value is stored as its ToString text, so numbers become strings;
            // the resource must load as a TextAsset.
            var jResourcesAppConfig = JsonMapper.ToObject((Resources.Load(location) as TextAsset).ToString());
            IDictionary props = new Dictionary<string, string>();
            foreach (var key in jResourcesAppConfig.Keys)
            {
                props[key] = jResourcesAppConfig[key].ToString();
            }

            return props;
        }

        private static IDictionary LoadMultiProperties(string location)
        {
            var jResourcesAppConfig = JsonMapper.ToObject((Resources.Load(location) as TextAsset).ToString());
            // The outer map is keyed by profile name and holds a string-to-string map for each
            // profile, filled the same way as LoadProperties.
            IDictionary props = new Dictionary<string, object>();
            foreach (var key in jResourcesAppConfig.Keys)
            {
                var profile = jResourcesAppConfig[key];
                IDictionary profileProperties = new Dictionary<string, string>();
                props[key] = profileProperties;
                foreach (var pp in profile.Keys)
                {
                    profileProperties[pp] = profile[pp].ToString();
                }
            }

            return props;
        }


        private static void Dump(StandardEnvironment environment)
        {
            // The set takes each name once across all sources, and the sorted copy then drives the
            // final section.
            ISet<string> propertyNames = new HashSet<string>();

            foreach (var propertySource in environment.propertySources)
            {
                if (propertySource is EnumerablePropertySource)
                {
                    string[] names = ((EnumerablePropertySource) propertySource).GetPropertyNames();
                    CollectionUtils.AddAll(propertyNames, names);
                }
            }


            var keys = new List<string>(propertyNames);
            keys.Sort();

            var sb = new StringBuilder();

            sb.Append("[Env] Dump \n");

            sb.AppendFormat("activeProfile: {0} \n", ObjectUtils.NullSafeToString(environment.ActiveProfiles, true));

            foreach (var propertySource in environment.propertySources)
            {
                if (propertySource is EnumerablePropertySource)
                {
                    sb.AppendFormat("#################  {0} ################# \n", propertySource.Name);
                    foreach (var propertyName in ((EnumerablePropertySource) propertySource).GetPropertyNames())
                    {
                        // Values under each source heading come from environment.GetProperty,
                        // which is the value resolved across all sources, not necessarily the one
                        // this source holds.
                        sb.AppendFormat("{0} = {1}\n", propertyName, environment.GetProperty(propertyName));
                    }

                    sb.Append("\n\n");
                }
            }

            // For every name found in any source, this section shows the value that wins lookup.
            sb.Append("#################  result ################# \n");
            foreach (var key in keys)
            {
                sb.AppendFormat("{0} = {1}\n", key, environment.GetProperty(key));
            }

            sb.Append("\n\n");

            Debug.Log(sb);
        }
    }
}
