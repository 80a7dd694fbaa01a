/*
 * Static helpers over generic and non-generic collections: in-place shuffling, bulk adding,
 * building typed arrays, lists and dictionaries, searching, and joining items into bracketed
 * strings. Many helpers return null, default or nothing when the input collection is null. Several
 * others, such as the ToMap overloads, FindIndex and IndexOf, iterate their input without such a
 * check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Mmo
{
    /// <summary>
    /// 集合工具（数组、列表、map、set等）
    /// </summary>
    public static class CollectionUtils
    {
        private const int SHUFFLE_THRESHOLD = 5;
        
        /// <summary>
        /// Fisher–Yates shuffle from the end, where each position i-1 is swapped with a random
        /// index in [0, i). For 3 items it swaps position 2 and then position 1; lists of 0 or 1
        /// items are left as they are.
        /// </summary>
        public static void Shuffle(IList list, Random rnd = null)
        {
            // A new Random is made on each call when none is passed; pass a seeded one to repeat
            // an order.
            if (rnd == null)
            {
                rnd = new Random();
            }

            for (int i = list.Count; i > 1; i--)
                Swap(list, i - 1, rnd.Next(i));
        }

        private static void Swap(IList list, int i, int j)
        {
            var temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }

        /// <summary>
        /// Returns false and adds nothing if either argument is null, true otherwise; elements are
        /// added one by one in array order.
        /// </summary>
        public static bool AddAll<T, P>(ICollection<P> collection, T[] array) where T : P
        {
            if (collection == null || array == null)
            {
                return false;
            }

            foreach (var element in array)
            {
                collection.Add(element);
            }

            return true;
        }

        public static void AddAll<T, P>(this ICollection<P> collection, IEnumerable<T> other) where T : P
        {
            if (collection == null || other == null)
            {
                return;
            }

            foreach (var element in other)
            {
                collection.Add(element);
            }
        }

        /// <summary>
        /// Builds the array through reflection, sized from Count before enumerating, and passes
        /// each element through ConvertUtils.ConvertTo with the element type in enumeration order.
        /// </summary>
        public static T[] ToArray<T>(ICollection<T> collection)
        {
            if (collection == null)
            {
                return null;
            }

            Type t = typeof(T);

            Array array = Array.CreateInstance(t, collection.Count);
            int _ = 0;
            foreach (T element in collection)
            {
                array.SetValue(ConvertUtils.ConvertTo(element, t), _++);
            }

            return (T[]) (array);
        }

        /// <summary>
        /// Non-generic form that returns a runtime array of elementType typed as object, so callers
        /// cast it, as MapPropertySource does to string[].
        /// </summary>
        public static object ToArray(ICollection collection, Type elementType)
        {
            if (collection == null)
            {
                return null;
            }

            Array array = Array.CreateInstance(elementType, collection.Count);
            int _ = 0;
            foreach (object element in collection)
            {
                array.SetValue(ConvertUtils.ConvertTo(element, elementType), _++);
            }

            return array;
        }

        /// <summary>
        /// 查找第一个符合predicate条件的元素，没有则返回null或default value
        /// </summary>
        public static T Find<T>(IEnumerable<T> collection, Predicate<T> predicate)
        {
            // A null collection returns default before the predicate is checked, so a null
            // predicate only throws when there is a collection to search.
            if (collection == null)
            {
                return default(T);
            }

            if (predicate == null)
            {
                throw new ArgumentNullException(nameof(predicate));
            }

            foreach (var item in collection)
            {
                if (predicate(item))
                {
                    return item;
                }
            }

            return default(T);
        }

        /// <summary>
        /// 查找所有符合predicate条件的元素
        /// </summary>
        public static List<T> FindAll<T>(IEnumerable<T> collection, Predicate<T> predicate)
        {
            // A null collection gives null, but a collection with no matches gives an empty list.
            if (collection == null)
            {
                return null;
            }

            if (predicate == null)
            {
                throw new Exception("predicate null");
            }

            List<T> findall = new List<T>();
            foreach (var item in collection)
            {
                if (predicate(item))
                {
                    findall.Add(item);
                }
            }

            return findall;
        }


        public static IList<O> Collect<I, O>(IEnumerable inputCollection,
            TransformerFunc<I, O> transformer)
        {
            if (inputCollection == null)
            {
                return null;
            }

            IList<O> answer = new List<O>();
            foreach (I item in inputCollection)
            {
                answer.Add(transformer(item));
            }

            return answer;
        }

        public static string ToString(IDictionary o, string delimiter = ",")
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("[");
            foreach (object obj in o)
            {
                // Length above 1 means at least one item follows "[", so the delimiter goes only
                // between items: "a", "b" with "," gives "[a,b]". An item that prints as empty
                // leaves the length at 1, so the next item gets no delimiter.
                if (sb.Length > 1)
                {
                    sb.Append(delimiter);
                }

                sb.Append(obj);
            }

            sb.Append("]");
            return sb.ToString();
        }

        public static string ToString(IEnumerable o, string delimiter = ",")
        {
            // A null sequence gives the text "null" rather than brackets.
            if (o == null)
            {
                return "null";
            }

            StringBuilder sb = new StringBuilder();

            sb.Append("[");
            foreach (object obj in o)
            {
                if (sb.Length > 1)
                {
                    sb.Append(delimiter);
                }

                sb.Append(obj);
            }

            sb.Append("]");
            return sb.ToString();
        }

        public static IDictionary<TKey, TItem> ToMap<TItem, TKey>(IEnumerable<TItem> source,
            TransformerFunc<TItem, TKey> keyGetter)
        {
            IDictionary<TKey, TItem> answer = new Dictionary<TKey, TItem>();

            foreach (var item in source)
            {
                TKey key = keyGetter(item);
                // A later item with the same key overwrites an earlier one, so the map keeps the
                // last item for each key.
                answer[key] = item;
            }

            return answer;
        }

        public static IDictionary ToMap(IEnumerable source, Func<object, object> keyMapper,
            Func<object, object> valueMapper, Type keyType, Type valueType)
        {
            Type mapType;
            // A SortedDictionary is chosen only when keyType is Comparer or a subclass of it;
            // otherwise a Dictionary is built. Either way it is closed over keyType and valueType
            // at runtime.
            if (typeof(Comparer).IsAssignableFrom(keyType))
            {
                mapType = typeof(SortedDictionary<,>);
            }
            else
            {
                mapType = typeof(Dictionary<,>);
            }

            IDictionary map = (IDictionary) Activator.CreateInstance(
                mapType.MakeGenericType(keyType, valueType));
            foreach (var item in source)
            {
                // Mapped keys and values must fit keyType and valueType or the indexer throws; a
                // duplicate key keeps the last value.
                map[keyMapper(item)] = valueMapper(item);
            }

            return map;
        }

        public static IDictionary<TKey, TValue> ToMap<TItem, TKey, TValue>(IEnumerable<TItem> source,
            TransformerFunc<TItem, TKey> keyGetter, TransformerFunc<TItem, TValue> valueGetter)
        {
            IDictionary<TKey, TValue> answer = new Dictionary<TKey, TValue>();

            foreach (var item in source)
            {
                TKey key = keyGetter(item);
                answer[key] = valueGetter(item);
            }

            return answer;
        }

        /// <summary>
        /// 根据条件查找列表下标，不存在则返回-1
        /// </summary>
        public static int FindIndex<T>(IEnumerable<T> items, Predicate<T> match)
        {
            // Copies all items into a List first, so the whole sequence is enumerated even when
            // the match comes early.
            return new List<T>(items).FindIndex(match);
        }

        
        public static void AddAll<TKey, TValue>(IDictionary<TKey, TValue> map, IDictionary<TKey, TValue> elements)
        {
            if (map == null || elements == null)
            {
                return;
            }

            foreach (KeyValuePair<TKey, TValue> pair in elements)
            {
                // A key already in map is overwritten by the value from elements.
                map[pair.Key] = pair.Value;
            }
        }

        /// <summary>
        /// 查找target的在顺序迭代器中的下标  不存在则返回-1
        /// </summary>
        public static int IndexOf(IEnumerable source, object target)
        {
            // Starts at -1 so the first increment gives 0; values are compared with
            // ObjectUtils.NullSafeEquals and the first match's index is returned.
            int i = -1;
            foreach (object value in source)
            {
                i++;
                if (ObjectUtils.NullSafeEquals(value, target))
                {
                    return i;
                }
            }

            return -1;
        }

        public static IList ToList(IEnumerable source)
        {
            if (source == null)
            {
                return null;
            }

            // An ArrayList holds items of any type in source order.
            ArrayList list = new ArrayList();
            foreach (object i in source)
            {
                list.Add(i);
            }

            return list;
        }
        
        public static IList<T> ToList<T>(IEnumerable<T> source)
        {
            IList<T> list = new List<T>();
            foreach (var i in source)
            {
                list.Add(i);
            }

            return list;
        }
    }
}
