// Stand-in for Unity's UnityEngine.Component: a part of a GameObject; forwards lookups to it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } internal set { go = value; } }
        public Transform transform { get { return go?.transform; } }
        public override string name { get { return go?.name; } set { if (go != null) go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

        internal override void DestroyNow()
        {
            // Destroying a Transform is silently ignored here; Unity refuses too, but logs an
            // error that says to destroy the GameObject instead.
            if (this is Transform) return;
            Removed();
        }

        internal virtual void Removed()
        {
            destroyed = true;
            go?.Components.Remove(this);
        }

        // A type of the stand-ins (engine, plug-ins, StrangeIoC), not of the game.
        internal static bool IsEngine(Type t) { return t.Assembly == typeof(Object).Assembly; }

        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        internal static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        // Instantiate: engine-side fields keep plain values and object links; game fields copy as Unity serializes them.
        internal static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            foreach (var f in Fields(from.GetType()))
            {
                if (IsEngine(f.DeclaringType))
                {
                    var v = f.GetValue(from);
                    if (f.FieldType.IsValueType || v is string || v is Object || v == null && typeof(Object).IsAssignableFrom(f.FieldType))
                        f.SetValue(to, Remap(v, map));
                    else if (v is Object[] links) // e.g. a renderer's materials
                        f.SetValue(to, CopyValue(links, map, 0));
                }
                else if (IsSerialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
            }
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            return v != null && map.TryGetValue(v, out var m) ? m : v;
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string || v is Object || v.GetType().IsPrimitive || v.GetType().IsEnum || depth > 8) return Remap(v, map);
            var type = v.GetType();
            if (v is Array a)
            {
                var copy = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (v is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list) copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            if (!type.IsSerializable || typeof(Delegate).IsAssignableFrom(type)) return v;
            object o = type.IsValueType ? v : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            // Every field that is not marked NonSerialized is copied, private ones included;
            // Unity's serializer copies only public or SerializeField fields of a serializable
            // class, so a clone here can carry private state that a Unity clone would not.
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsNotSerialized) f.SetValue(o, CopyValue(f.GetValue(v), map, depth + 1));
            return o;
        }
    }
}
