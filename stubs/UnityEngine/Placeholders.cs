// Stand-in only (not a Unity type): makes placeholder content for what missing scenes and prefabs would hold.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        // A component made as placeholder content: its null serialized object fields get placeholders named after the field.
        internal static void FillFields(Behaviour b)
        {
            if (b.gameObject.fieldDepth >= 4) return;
            foreach (var f in Component.Fields(b.GetType()))
            {
                if (Component.IsEngine(f.DeclaringType) || !Component.IsSerialized(f) || !typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                // a field the game fills itself through an attribute of its own (UI injection) is no prefab content
                if (f.GetCustomAttributes(true).Any(a => !(a.GetType().Namespace ?? "").StartsWith("UnityEngine") && !(a.GetType().Namespace ?? "").StartsWith("System"))) continue;
                if (f.GetValue(b) is Object o && o) continue;
                var v = Make(f.FieldType, f.Name, b.gameObject);
                if (v != null) f.SetValue(b, v);
            }
        }

        internal static Object Make(Type type, string name, GameObject owner)
        {
            // a field named for a prefab (_itemPrefab) holds a prefab asset, not a child of the scene
            if (type == typeof(GameObject) && name.EndsWith("Prefab", StringComparison.OrdinalIgnoreCase))
                return Asset(type, name);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = Child(owner, name);
                return type == typeof(GameObject) ? go : go.GetComponent(type);
            }
            return Asset(type, name);
        }

        static GameObject Child(GameObject owner, string name)
        {
            var found = owner.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == name && t != owner.transform);
            if (found != null) return found.gameObject;
            var go = new GameObject(name, true, true) { fieldDepth = owner.fieldDepth + 1 };
            go.transform.SetParent(owner.transform, false);
            return go;
        }

        // A blank asset (sprite, texture, clip...) of the asked type, or a detached placeholder prefab.
        internal static Object Asset(Type type, string name)
        {
            if (type == typeof(GameObject) || type == typeof(Object))
                return new GameObject(name, true, true) { isAsset = true };
            if (typeof(Component).IsAssignableFrom(type))
                return ((GameObject)Asset(typeof(GameObject), name)).GetComponent(type);
            // the constructor with the fewest parameters, given default values
            var ctor = type.IsAbstract ? null : type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .OrderBy(c => c.GetParameters().Length).FirstOrDefault();
            if (ctor == null) return null;
            var asset = (Object)ctor.Invoke(ctor.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray());
            asset.name = name;
            return asset;
        }
    }
}
