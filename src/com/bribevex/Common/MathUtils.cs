/*
 * Treats two floats as equal within a fixed absolute tolerance.
 */
using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// Float comparison helpers.
    /// </summary>
    public static class MathUtils
    {
        public static bool IsEqual(float a, float b)
        {
            // For example, 1.0 against 1.000001 gives true.
            return Math.Abs(a - b) < 1e-5f;
        }
    }
}
