/*
 * Bridges LitJson data and C# members whose declared types differ from the JSON value types.
 * ConvertTo and ToInt32 take a JsonData's text and pass it through ConvertUtils. CopyProperties
 * uses reflection to write each JSON key into a matching public property or field of an existing
 * object. RegisterCustomImporter teaches JsonMapper to read numbers into string members and
 * strings into numeric members.
 */
using System;
using System.Reflection;
using LitJson;
using UnityEngine;

/// <summary>
/// JsonMapper转换对象时不会对成员转换时如果有与原始类型不兼容情况出现，该api做了一次转换支持操作，
///  支持转换为目标(即调用类)的成员定义的类型
/// </summary>
public class LitJsonUtils
{
    /// <summary>
    /// lit json的改写版本，目的是可以将更多的类型在json文本转化为内部对象时，
    /// 提供其转换为目标(即调用类)的成员定义的类型
    /// </summary>
    public static int ToInt32(JsonData source)
    {
        if (source == null)
            throw new System.NullReferenceException("LitJsonUtils.ToInt32");
        // The value goes through its text form, so a JSON string "42" and a JSON number 42 both
        // give 42.
        return ConvertUtils.ConvertTo<Int32>(source.ToString());
    }

    public static object ConvertTo(JsonData source, Type targetType)
    {
        if (source == null)
        {
            return null;
        }
        try
        {
            // Exceptions from ConvertUtils, such as a Boolean conversion of unparseable text,
            // become null here.
            return ConvertUtils.ConvertTo(source.ToString(), targetType);
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    /// <summary>
    /// 拷贝属性
    /// 从json数据到对象的属性、字段赋值。
    /// </summary>
    public static void CopyProperties(JsonData source, object target, bool ignoreCase = true)
    {
        if (source == null || target == null)
        {
            return;
        }
        // Only public instance members are matched; with IgnoreCase a key "coin" also fills a
        // member named Coin.
        BindingFlags flags = BindingFlags.Instance |
                             BindingFlags.Public;
        if (ignoreCase)
        {
            flags |= BindingFlags.IgnoreCase;
        }
        
        Type targetType = target.GetType();
        
        foreach (var item in source.Keys)
        {
            if (item == null)
            {
                continue;
            }

            // 先检查属性
            PropertyInfo pinfo = targetType.GetProperty(item, flags);
            // A writable property takes precedence over a field of the same name. A read-only
            // property falls through to the field lookup, and keys that match neither are ignored.
            if (pinfo != null && pinfo.CanWrite)
            {
                // 转换类型
                var value = ConvertTo(source[item], pinfo.PropertyType);
                // 设置值
                pinfo.SetValue(target, value, null);
                // 跳过字段的赋值
                continue;
            }
            
            // 属性没有再检查字段
            FieldInfo finfo = targetType.GetField(item, flags);
            if (finfo != null)
            {
                var value = ConvertTo(source[item], finfo.FieldType);
                // 赋值
                finfo.SetValue(target, value);
            }
        }
    }

    /// <summary>
    /// 这里被动是把 string 转成单个目标类型
    /// 如果有需要转换成数组的需求，那么需要更新 importer 
    /// </summary>
    public static void RegisterCustomImporter()
    {
        // Each registration maps a JSON-side type to a member type. Here a JSON int read into a
        // string member becomes its invariant text, e.g. 5 becomes "5". The mappings only affect
        // JsonMapper reads made after registration.
        JsonMapper.RegisterImporter<int, string>((source) => {
            return ConvertAnyToString(source);
        });
        
        JsonMapper.RegisterImporter<long, string>((source) => {
            return ConvertAnyToString(source);
        });
        
        JsonMapper.RegisterImporter<double, string>((source) => {
            return ConvertAnyToString(source);
        });
        
        JsonMapper.RegisterImporter<float, string>((source) => {
            return ConvertAnyToString(source);
        });
        
        JsonMapper.RegisterImporter<string, double>(ConvertAnyToDouble);
        JsonMapper.RegisterImporter<string, int>(ConvertAnyToInt32);
        // Overload resolution picks the long version, which is a plain cast; in the default
        // unchecked context a value outside the int range keeps only its low 32 bits.
        JsonMapper.RegisterImporter<long, int>(ConvertAnyToInt32);
        JsonMapper.RegisterImporter<string, long>(ConvertAnyToInt64);
        JsonMapper.RegisterImporter<int, long>(ConvertAnyToInt64);
        JsonMapper.RegisterImporter<string, float>(ConvertAnyToFloat);
        // Resolves to the double overload, which converts through ConvertUtils to Single.
        JsonMapper.RegisterImporter<double, float>(ConvertAnyToFloat);
    }
    
    private static string ConvertAnyToString(object source)
    {
        return ConvertUtils.ConvertTo<String>(source);
    }
    
    private static double ConvertAnyToDouble(object source)
    {
        return ConvertUtils.ConvertTo<Double>(source);
    }
    
    private static float ConvertAnyToFloat(object source)
    {
        return ConvertUtils.ConvertTo<Single>(source);
    }
    
    private static float ConvertAnyToFloat(double source)
    {
        return ConvertUtils.ConvertTo<Single>(source);
    }
    
    private static int ConvertAnyToInt32(object source)
    {
        return ConvertUtils.ConvertTo<Int32>(source);
    }

    private static int ConvertAnyToInt32(long source)
    {
        return (int)source;
    }

    private static long ConvertAnyToInt64(object source)
    {
        return ConvertUtils.ConvertTo<Int64>(source);
    }

    private static long ConvertAnyToInt64(int source)
    {
        return source;
    }
}
