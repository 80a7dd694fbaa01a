/*
 * Converts loosely typed values, such as text read from JSON, into a requested runtime type.
 * ConvertTo checks null, an exact type match, array targets and IConvertible support in that
 * order, then calls IConvertible.ToType with the invariant culture. Array targets are parsed as
 * JSON text, and each element goes back through LitJsonUtils.ConvertTo, which calls ConvertTo
 * again.
 */
using System;
using System.Globalization;
using LitJson;
using UnityEngine;

public class ConvertUtils
{
    /// <summary>
    /// Convert object to type
    /// </summary>
    /// <param name="sourceValue"></param>
    /// <param name="targetType"></param>
    /// <returns></returns>
    public static object ConvertTo(object sourceValue, Type targetType)
    {
        if (sourceValue == null)
        {
            return null;
        }
        if (sourceValue.GetType() == targetType)
        {
            return sourceValue;
        }
        if (targetType.IsArray)
        {
            return ConvertToArray(sourceValue, targetType);
        }
        if (!(sourceValue is IConvertible))
        {
            return null;
        }
        // For these four numeric targets a failed conversion yields null instead of an exception.
        // For example, "abc" to Int32 makes ToType throw a FormatException, which becomes null,
        // while the same text to Boolean is rethrown.
        bool suppressThrowException = (targetType == typeof(Int32)
                                    || targetType == typeof(Int64)
                                    || targetType == typeof(Single)
                                    || targetType == typeof(Double));
        try
        {
            // The invariant culture is used, so "1.5" parses as double regardless of device locale.
            return ((IConvertible)sourceValue).ToType(targetType, CultureInfo.InvariantCulture);
        }
        catch (Exception ex)
        {
            if (suppressThrowException)
            {
                return null;
            }
            else
            {
                throw ex;
            }
        }
    }

    /// <summary>
    /// Only int[], string[] and double[] are handled; any other array type gives null. The source
    /// text must be a JSON array: "[1,2,3]" to int[] gives {1,2,3}, while a JSON object gives null
    /// and a parse error is logged and gives null.
    /// </summary>
    private static object ConvertToArray(object sourceValue, Type arrayType)
    {
        Type elementType = null;
        if (arrayType == typeof(int[])) elementType = typeof(Int32);
        else if (arrayType == typeof(string[])) elementType = typeof(String);
        else if (arrayType == typeof(double[])) elementType = typeof(Double);
        else return null;

        try
        {
            var jd = JsonMapper.ToObject(sourceValue == null ? "[]" : sourceValue.ToString());
            if (jd.IsArray)
            {
                var arr = Array.CreateInstance(elementType, jd.Count);
                var i = 0;
                foreach (var p in jd)
                {
                    var val = LitJsonUtils.ConvertTo((JsonData)p, elementType);
                    arr.SetValue(val, i++);
                }
                return arr;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
        return null;
    }

    /// <summary>
    /// 将对象转换为具体类型
    /// </summary>
    public static T ConvertTo<T>(object sourceValue)
    {
        return (T)ConvertTo(sourceValue, typeof(T));
    }

    /// <summary>
    /// 将对象安全转换为具体类型
    /// </summary>
    public static T SafeConvertTo<T>(object sourceValue)
    {
        try
        {
            // The catch covers both the conversion and the cast, so a null result cast to a value
            // type T returns default(T), e.g. 0 for int.
            return (T)ConvertTo(sourceValue, typeof(T));
        }
        catch (Exception)
        {
            return default(T);
        }
    }
}
