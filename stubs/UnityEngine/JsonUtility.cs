// Stand-in for Unity's UnityEngine.JsonUtility: Unity's serializer rules on plain objects. Public and [SerializeField]
// fields (base class first), nested [Serializable] types, List<T> and arrays, enums as ints; unknown JSON fields are
// ignored; missing strings, lists and nested objects come back empty rather than null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const int MaxDepth = 10;

        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                WriteObject(w, obj, obj.GetType(), 0);
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            // Types derived from MonoBehaviour or ScriptableObject are created here like any other
            // type, whereas Unity's FromJson refuses them and only FromJsonOverwrite can fill
            // them.
            object o = New(type);
            FromJsonOverwrite(json, o);
            return o;
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (var doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                ReadInto(doc.RootElement, objectToOverwrite, 0);
            }
        }

        // ---- rules shared by both ways
        static IEnumerable<FieldInfo> Fields(Type t)
        {
            var chain = new List<Type>();
            for (; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) chain.Insert(0, t);
            foreach (var c in chain)
                foreach (var f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Component.IsSerialized(f) && Supported(f.FieldType))
                        yield return f;
        }

        static Type ElementOf(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 ? t.GetElementType() : null;
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        }

        static bool Plain(Type t) { return t.IsPrimitive || t.IsEnum || t == typeof(string); }
        static bool Composite(Type t)
        {
            return !typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false) && ElementOf(t) == null;
        }
        /// <summary>
        /// Fields of UnityEngine.Object types fail this test, so such fields are neither written
        /// nor read here; Unity's ToJson records an instance ID for them.
        /// </summary>
        static bool Supported(Type t)
        {
            var e = ElementOf(t);
            if (e != null) return ElementOf(e) == null && (Plain(e) || Composite(e));
            return Plain(t) || Composite(t);
        }

        static object New(Type t)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsValueType) return Activator.CreateInstance(t);
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        }

        // ---- writing
        static void WriteObject(Utf8JsonWriter w, object o, Type t, int depth)
        {
            w.WriteStartObject();
            if (depth <= MaxDepth)
                foreach (var f in Fields(t))
                {
                    w.WritePropertyName(f.Name);
                    WriteValue(w, f.GetValue(o), f.FieldType, depth + 1);
                }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object v, Type t, int depth)
        {
            var e = ElementOf(t);
            if (e != null)
            {
                w.WriteStartArray();
                if (v != null) foreach (var item in (IEnumerable)v) WriteValue(w, item, e, depth);
                w.WriteEndArray();
            }
            else if (t == typeof(string)) w.WriteStringValue((string)v ?? "");
            else if (t == typeof(bool)) w.WriteBooleanValue((bool)v);
            else if (t.IsEnum) w.WriteNumberValue(Convert.ToInt64(v));
            else if (t == typeof(float)) w.WriteRawValue(((float)v).ToString("R", CultureInfo.InvariantCulture));
            else if (t == typeof(double)) w.WriteRawValue(((double)v).ToString("R", CultureInfo.InvariantCulture));
            else if (t.IsPrimitive) w.WriteNumberValue(Convert.ToInt64(v));
            else WriteObject(w, v ?? New(t), t, depth);
        }

        // ---- reading
        static void ReadInto(JsonElement json, object target, int depth)
        {
            foreach (var f in Fields(target.GetType()))
            {
                if (json.TryGetProperty(f.Name, out var value))
                    f.SetValue(target, Read(value, f.FieldType, f.GetValue(target), depth + 1));
                else if (f.GetValue(target) == null && depth < MaxDepth && !f.FieldType.IsValueType)
                    f.SetValue(target, Empty(f.FieldType, depth + 1));
            }
        }

        static object Empty(Type t, int depth)
        {
            var o = New(t);
            if (Composite(t) && !t.IsValueType && depth < MaxDepth)
                foreach (var f in Fields(t)) if (f.GetValue(o) == null && !f.FieldType.IsValueType) f.SetValue(o, Empty(f.FieldType, depth + 1));
            return o;
        }

        static object Read(JsonElement v, Type t, object current, int depth)
        {
            var e = ElementOf(t);
            if (e != null)
            {
                var items = v.ValueKind == JsonValueKind.Array ? v.EnumerateArray().Select(x => Read(x, e, null, depth + 1)).ToList() : new List<object>();
                if (t.IsArray)
                {
                    var a = Array.CreateInstance(e, items.Count);
                    for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                    return a;
                }
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in items) list.Add(item);
                return list;
            }
            if (t == typeof(string))
                return v.ValueKind == JsonValueKind.String ? v.GetString() : v.ValueKind == JsonValueKind.Null ? "" : v.GetRawText();
            if (t == typeof(bool))
                return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
            if (t.IsEnum)
            {
                if (v.ValueKind == JsonValueKind.String && Enum.TryParse(t, v.GetString(), out var named)) return named;
                return Enum.ToObject(t, (long)Number(v));
            }
            if (Plain(t))
            {
                double d = Number(v);
                if (t == typeof(long) && v.ValueKind == JsonValueKind.Number && v.TryGetInt64(out long l)) return l;
                if (t == typeof(float) || t == typeof(double)) return Convert.ChangeType(d, t, CultureInfo.InvariantCulture);
                return Convert.ChangeType(Math.Truncate(d), t, CultureInfo.InvariantCulture);
            }
            object o = current ?? Empty(t, depth);
            if (v.ValueKind == JsonValueKind.Object && depth < MaxDepth) ReadInto(v, o, depth);
            return o;
        }

        static double Number(JsonElement v)
        {
            switch (v.ValueKind)
            {
                case JsonValueKind.Number: return v.GetDouble();
                case JsonValueKind.True: return 1;
                case JsonValueKind.String: return double.TryParse(v.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0;
                default: return 0;
            }
        }
    }
}
