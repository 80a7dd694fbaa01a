using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// A dictionary kept in key order that can stand as a serialized field type.
    /// </summary>
    [Serializable]
    public class QuickSerializableSortedDictionary<TKey, TValue> : SortedDictionary<TKey, TValue>
    {
    }
}
