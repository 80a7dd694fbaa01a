using System;
using Wintellect.PowerCollections;
using System.Collections.Generic;

namespace Mmo
{
    /// <summary>
    /// Encapsulates a method that has one parameter and returns a value of the type specified by the O parameter.
    /// </summary>
    public delegate O TransformerFunc<I, O>(I input);

    /// <summary>
    /// The indexer and GetProperty(String) both look up by key. GetProperty&lt;T&gt; returns the
    /// value as T.
    /// </summary>
    public interface IPropertyResolver
    {
        /// <summary>
        /// keyvalue
        /// </summary>
        String this[String key]
        {
            get;
        }

        /// <summary>
        /// get value by the key
        /// </summary>
        String GetProperty(String key);

        /// <summary>
        /// get value by the key as a specific type object
        /// </summary>
        T GetProperty<T>(String key);
    }

    /// <summary>
    /// Get looks up by name, so call Contains first when the name may be absent.
    /// </summary>
    public interface PropertySources : System.Collections.Generic.IEnumerable<PropertySource>, System.Collections.IEnumerable
    {
        /// <summary>
        /// Returns true if this list contains an PropertySource with the given {name}.
        /// </summary>
        bool Contains(String name);

        /// <summary>
        /// Return the PropertySource with the given {name}.
        /// </summary>
        PropertySource Get(String name);
    }
}
