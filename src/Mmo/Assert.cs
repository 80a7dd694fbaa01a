/*
 * Argument guards that throw ArgumentException with the caller's message when an object is null or
 * a condition is false, and do nothing otherwise.
 */
using System;

namespace Mmo
{
    public static class Assert
    {
        public static void NotNull(object o, string msg)
        {
            if (o == null)
            {
                throw new ArgumentException(msg);
            }
        }

        public static void IsTrue(bool test, string msg)
        {
            if (!test)
            {
                throw new ArgumentException(msg);
            }
        }
    }
}
