/*
 * Provides equality and string conversion that tolerate null, plus a reflection-based dump of an
 * object's public state. NullSafeEquals and EqualsArray call each other, so nested arrays are
 * compared element by element at every depth. ToStringReflection drives ReflectionToStringBuilder,
 * which formats each public instance field and property through NullSafeToString.
 */
using System;
using System.Text;
using System.Collections;
using System.Reflection;
using Mmo;
using Mmo.Util;

namespace Mmo
{
    public class ObjectUtils
    {
        private static string NullString = "null";

        // Determine if the given objects are equal, returning true if both are null (in contrast to Equals, which returns false).
        public static bool NullSafeEquals(object o1, object o2)
        {
            if (o1 == null && o2 == null) return true;
            if (o1 == null || o2 == null) return false;
            // Arrays are compared by content, not reference. Two separate int[] {1, 2} compare
            // equal here, though Equals would return false.
            if (o1.GetType().IsArray && o2.GetType().IsArray) return ObjectUtils.EqualsArray((Array)o1, (Array)o2);
            return o1.Equals(o2);
        }

        // Determine if the given array objects are equal, returning true if both are null (in contrast to Equals, which returns false).
        public static bool EqualsArray(Array o1, Array o2)
        {
            if (o1 == null && o2 == null) return true;
            if (o1 == null || o2 == null) return false;
            if (o1.Length != o2.Length) return false;
            // Elements go back through NullSafeEquals, so null elements and inner arrays are
            // handled the same way.
            for (int i = 0; i < o1.Length; i++)
            {
                if (!NullSafeEquals(o1.GetValue(i), o2.GetValue(i)))
                {
                    return false;
                }
            }
            return true;
        }

        // Return a String representation of the specified Object.
        public static string NullSafeToString(object o, bool displayNullString = true)
        {
            if (o == null)
            {
                return displayNullString ? ObjectUtils.NullString : null;
            }

            // Strings must be caught before the IEnumerable test, since string implements
            // IEnumerable and would otherwise go to CollectionUtils.ToString.
            if (o is string) return (string)o;
            if (o.GetType().IsPrimitive) return o.ToString();
            if (o is IEnumerable) return CollectionUtils.ToString((IEnumerable)o, ",");

            return o.ToString();
        }

        public static string ToStringReflection(object o)
        {
            var builder = new ReflectionToStringBuilder(o);
            builder.Build();
            return builder.ToString();
        }
    }

    /// <summary>
    /// Accumulates text in _buff. Build must run before ToString, and running Build again appends a
    /// second copy.
    /// </summary>
    class ReflectionToStringBuilder
    {
        private object _obj;
        private int _nAppendFields = 0;
        private string _fieldFormat = "{0} = {1}";  // 字段格式
        private StringBuilder _buff = new StringBuilder();

        public ReflectionToStringBuilder(object obj)
        {
            this._obj = obj;
        }

        /// <summary>
        /// For a type P with public field x = 1 and property Name = "a", this produces "{ P x = 1,
        /// Name = a}". Fields come first, then properties, each in the order reflection returns
        /// them.
        /// </summary>
        public void Build()
        {
            Type type = this._obj.GetType();

            _buff.Append("{");
            _buff.Append(string.Format(" {0} ", type.Name));
            // field
            FieldInfo[] fs = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
            foreach (FieldInfo f in fs)
            {
                string fname = f.Name;
                object fvalue = f.GetValue(_obj);
                AppendField(fname, fvalue);
            }
            // property
            PropertyInfo[] ps = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo p in ps)
            {
                string pname = p.Name;
                object pvalue = p.GetValue(this._obj, null);
                AppendField(pname, pvalue);
            }

            _buff.Append("}");
        }

        private void AppendField(string name, object value)
        {
            // The counter covers both fields and properties, so only the very first entry has no
            // leading comma.
            _nAppendFields++;
            if (_nAppendFields > 1)
            {
                _buff.Append(", ");
            }

            _buff.Append(string.Format(_fieldFormat, name, ObjectUtils.NullSafeToString(value, true)));
        }

        public override string ToString()
        {
            return _buff.ToString();
        }
    }
}
