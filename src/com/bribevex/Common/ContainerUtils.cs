using System;
using System.Collections.Generic;

namespace com.bribevex.Common
{
    /// <summary>
    /// Collection helpers.
    /// </summary>
    public static class ContainerUtils
    {
        // A new list with the same items; ICollection keeps it preferred over Linq's ToList.
        public static List<T> ToList<T>(this ICollection<T> source)
        {
            return new List<T>(source);
        }

        // Grows the list to size with items made by create, or cuts it down to size.
        public static void Resize<T>(this List<T> list, int size, Func<T> create)
        {
            if (list.Count > size)
            {
                list.RemoveRange(size, list.Count - size);
            }
            while (list.Count < size)
            {
                list.Add(create());
            }
        }
    }
}
