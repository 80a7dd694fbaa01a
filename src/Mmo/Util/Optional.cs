/*
 * Holds a value or nothing, with helpers that check for null. Of rejects null through
 * Objects.RequireNonNull, and OfNullable turns null into the shared empty instance. Map, Filter
 * and OrElse chain together, so an empty result at any step flows through to the fallback value.
 */
using System;

namespace Mmo.Util
{
    public static class Objects
    {
        public static T RequireNonNull<T>(T obj)
        {
            // For a non-nullable value type this test is always false, so only null references and
            // null Nullable values throw.
            if (obj == null)
            {
                throw new NullReferenceException();
            }
            return obj;
        }
    }

    /// <summary>
    /// Holds a value or nothing; a present value is never null, and an empty one of a value type
    /// (long) is told apart by the present flag, not by its default value.
    /// </summary>
    public class Optional<T>
    {
        private static readonly Optional<T> EMPTY = new Optional<T>();

        private readonly T value;
        private readonly bool present;

        public static Optional<T> Empty()
        {
            return EMPTY;
        }

        public static Optional<T> Of(T value)
        {
            return new Optional<T>(value);
        }

        public static Optional<T> OfNullable(T value)
        {
            return value != null ? Of(value) : Empty();
        }

        private Optional()
        {
            this.value = default(T);
        }

        private Optional(T value)
        {
            this.value = Objects.RequireNonNull(value);
            this.present = true;
        }

        public bool IsPresent()
        {
            return present;
        }

        public Optional<U> Map<U>(Func<T, U> mapper)
        {
            if (!IsPresent())
            {
                return Optional<U>.Empty();
            }
            // A null result from the mapper also yields empty.
            return Optional<U>.OfNullable(mapper(value));
        }

        public T Get()
        {
            if (!present)
            {
                throw new ArgumentException("No value present");
            }
            return value;
        }

        public T OrElse(T other)
        {
            return present ? value : other;
        }

        public T OrElseThrow<X>(Func<X> exceptionSupplier) where X : Exception
        {
            if (present)
            {
                return value;
            }
            throw exceptionSupplier();
        }

        public Optional<T> Filter(Predicate<T> predicate)
        {
            Objects.RequireNonNull(predicate);
            if (!IsPresent())
            {
                return this;
            }
            // Page chains these calls. With offset 20, page size 10, 3 items and total 25, both
            // Filters pass (20 + 10 > 25) and Map gives 23. With total 100 the second Filter
            // returns empty and OrElse returns 100.
            return predicate(value) ? this : Empty();
        }
    }
}
