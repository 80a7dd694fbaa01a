/*
 * Provides non-generic comparers that compose. PropertyComparator orders objects by one readable
 * property, and NullSafeComparator wraps a comparer to place nulls first or last. ThenComparer
 * breaks ties with a second comparer, and GenericComparer adapts the result to IComparer<T> for
 * generic sorting. ThenComparing lets chains be written fluently: byLevel.ThenComparing(byName)
 * sorts by level, then by name within equal levels.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;

namespace Mmo.Util
{public static class ComparerUtils
        {
            public static IComparer ThenComparing(this IComparer first, IComparer other)
            {
                return (new ThenComparer(first, other));
            }
        }

    class PropertyComparator : IComparer
    {
        private Type objectType;
        private String path;
        private bool asc = true;
        private bool nullsFirst = true; ///< 空首先

        public PropertyComparator(Type objectType, String path)
        {
            this.objectType = objectType;
            this.path = path;
        }

        /// 降序
        public PropertyComparator Desc()
        {
            asc = false;
            return this;
        }

        /// <summary>
        /// The property is looked up on each call. If it is missing, unreadable or not IComparable,
        /// every pair compares equal and the order is left to the sort.
        /// </summary>
        public int Compare(object x, object y)
        {
            PropertyInfo propertyInfo = objectType.GetProperty(path);
            if (propertyInfo == null || !propertyInfo.CanRead)
            {
                return 0;
            }
            if (typeof(IComparable).IsAssignableFrom(propertyInfo.PropertyType))
            {
                // Nulls sort first in ascending order. Desc negates the whole result, so the
                // values 3, null, 1 sort as null, 1, 3 ascending and as 3, 1, null descending.
                return new NullSafeComparator(new ComparableComparator(), nullsFirst).Compare(
                    propertyInfo.GetValue(x), propertyInfo.GetValue(y)
                ) * (asc ? 1 : -1);
            }
            else
            {
                return 0;
            }
        }
    }

    public class ThenComparer : IComparer
    {
        private IComparer first;
        private IComparer other;

        public ThenComparer(IComparer first, IComparer other)
        {
            this.first = first;
            this.other = other;
        }

        public int Compare(object x, object y)
        {
            int res = first.Compare(x, y);
            return (res != 0) ? res : other.Compare(x, y);
        }
    }

    public class ComparableComparator : IComparer
    {
        public int Compare(object o1, object o2)
        {
            // Throws for a null o1 or for one that does not implement IComparable;
            // NullSafeComparator screens out nulls before calling it.
            return ((IComparable)o1).CompareTo(o2);
        }
    }

    public class NullSafeComparator : IComparer
    {
        private IComparer nonNullComparator;
        private bool nullsLow;

        /// <param name="comparator">the comparator to use for non-null elements</param>
        /// <param name="nullsLow">whether to treat nulls lower or higher than non-null elements</param>
        public NullSafeComparator(IComparer comparator, bool nullsLow = false)
        {
            Assert.NotNull(comparator, "Non-null Comparator is required");
            this.nonNullComparator = comparator;
            this.nullsLow = nullsLow;
        }

        public int Compare(object o1, object o2)
        {
            // This includes the check for same object, so we don't even need to check
            // for identity equality again afterwards.
            if (o1 == o2) {
                return 0;
            }
            // With nullsLow true, a null first argument sorts before any value (-1); with the
            // default, false, nulls sort last.
            if (o1 == null) {
                return this.nullsLow ? -1 : 1;
            }
            if (o2 == null) {
                return this.nullsLow ? 1 : -1;
            }
            return this.nonNullComparator.Compare(o1, o2);
        }

        public new string ToString()
		{
			return "NullSafeComparator: non-null comparator [" + this.nonNullComparator + "]; " +
					(this.nullsLow ? "nulls low" : "nulls high");
		}
    }

    public class GenericComparer<T> : IComparer<T>
    {
        private IComparer _comparer;

        public GenericComparer(IComparer comparer)
        {
            _comparer = comparer;
        }

        /// <summary>
        /// Passes x and y as objects to the wrapped non-generic comparer.
        /// </summary>
        public int Compare(T x, T y)
        {
            return _comparer.Compare(x, y);
        }
    }
}
