using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// A dictionary that can stand as a serialized field type.
    /// </summary>
    [Serializable]
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
