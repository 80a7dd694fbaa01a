using System;

namespace com.bribevex.Common
{
    /// <summary>
    /// Enum helpers.
    /// </summary>
    public static class TypeUtils
    {
        // The first value from -1 downwards that the enum does not define: the "not set" marker.
        public static T GetEnumInvalid<T>() where T : struct, Enum
        {
            long value = -1;
            while (Enum.IsDefined(typeof(T), Enum.ToObject(typeof(T), value)))
            {
                value--;
            }
            return (T)Enum.ToObject(typeof(T), value);
        }

        public static bool IsEnumDefined<T>(this T value) where T : struct, Enum
        {
            return Enum.IsDefined(typeof(T), value);
        }
    }
}
