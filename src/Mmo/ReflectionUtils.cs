/*
 * Provides small reflection helpers over public members: attribute lookup, and callbacks run on
 * each method or field that passes a filter. StandardMethodTargetRegistrar uses DoWithMethods and
 * GetCustomAttribute to find shell commands. EntityInformation uses FindProperty to find its Id
 * property.
 */
using System;
using System.Reflection;

namespace Mmo
{
    public static class ReflectionUtils
    {
        public delegate void FieldCallback(FieldInfo fieldInfo);

        public delegate bool FieldFilter(FieldInfo fieldInfo);

        public delegate void MethodCallback(MethodInfo methodInfo);

        public delegate bool MethodFilter(MethodInfo methodInfo);

        public static T GetCustomAttribute<T>(MemberInfo type, bool inherit = false)
        {
            // Returns the first matching attribute. When there is none it returns default(T),
            // which is null for attribute classes.
            Object[] attributes = type.GetCustomAttributes(typeof(T), inherit);
            if (attributes != null && attributes.Length > 0)
            {
                return (T)attributes[0];
            }
            return default(T);
        }

        /// <summary>
        /// Visits the public methods that GetMethods returns; filter is called directly, so it must
        /// not be null.
        /// </summary>
        public static void DoWithMethods(Type type, MethodCallback callback, MethodFilter filter)
        {
            MethodInfo[] methods = type.GetMethods();
            foreach (MethodInfo method in methods)
            {
                if (filter(method))
                {
                    callback(method);
                }
            }
        }

        /// <summary>
        /// A null filter visits every public field.
        /// </summary>
        public static void DoWithFields(Type type, FieldCallback callback, FieldFilter filter = null)
        {
            FieldInfo[] fields = type.GetFields();
            foreach (FieldInfo field in fields)
            {
                if (filter == null || filter(field))
                {
                    callback(field);
                }
            }
        }

        /// <summary>
        /// Returns the first public property the filter accepts, or null if there is none.
        /// </summary>
        public static PropertyInfo FindProperty(Type type, Predicate<PropertyInfo> filter)
        {
            PropertyInfo[] properties = type.GetProperties();
            foreach (PropertyInfo pInfo in properties)
            {
                if (filter(pInfo))
                {
                    return pInfo;
                }
            }
            return null;
        }
    }
}
