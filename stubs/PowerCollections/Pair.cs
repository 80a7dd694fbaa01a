// Stand-in for Wintellect.PowerCollections' Pair<,> (the outside library is not served by any registry):
// an immutable pair of two values, equal when both values are equal.
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
    public struct Pair<TFirst, TSecond>
    {
        public TFirst First;
        public TSecond Second;

        public Pair(TFirst first, TSecond second)
        {
            First = first;
            Second = second;
        }

        public override bool Equals(object obj)
        {
            return obj is Pair<TFirst, TSecond> other
                && EqualityComparer<TFirst>.Default.Equals(First, other.First)
                && EqualityComparer<TSecond>.Default.Equals(Second, other.Second);
        }

        public override int GetHashCode()
        {
            return System.HashCode.Combine(First, Second);
        }

        public override string ToString()
        {
            return "(" + First + ", " + Second + ")";
        }
    }
}
