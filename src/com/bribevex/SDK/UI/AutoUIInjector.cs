/*
 * Walks the target's fields by reflection, one class level at a time up to object, and fills each
 * marked field with what Resolve finds under root for that field's type. Resolve tests the type in
 * a fixed order: GameObject, Transform, UIElementView, AutoInjectUI, EventTriggerListener, then
 * any other component. UIElementViews and AutoInjectUI elements inject their own fields as they
 * are made, so one call fills a whole tree of nested elements. A path or component that is not
 * found is logged and leaves null in the field or array slot.
 */
using System;
using System.Reflection;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK.UI
{
    /// <summary>
    /// Fills the [AutoUIInject] fields of a view or element from the hierarchy under its root:
    /// GameObjects, Transforms, components, AutoInjectUI elements, UIElementViews built from the
    /// found Transform, and arrays of them by a '?' path. Every injected EventTriggerListener
    /// sends its clicks to the owner's OnClick.
    /// </summary>
    public static class AutoUIInjector
    {
        /// <summary>
        /// DeclaredOnly together with the BaseType loop makes each level read only its own fields.
        /// This way private fields of base classes are found as well, and no field is visited
        /// twice.
        /// </summary>
        private const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static void Inject(object target, Transform root, IAutoInjectUI owner)
        {
            for (Type type = target.GetType(); null != type && typeof(object) != type; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(FieldFlags))
                {
                    AutoUIInjectAttribute attribute = field.GetCustomAttribute<AutoUIInjectAttribute>();
                    if (null == attribute)
                    {
                        continue;
                    }
                    if (!field.FieldType.IsArray)
                    {
                        // IsSelf passes a null path, which Resolve reads as root itself. Otherwise
                        // Path is used, or the field's name when Path is null; for example, an
                        // unset Path on field BtnClose looks up root.Find("BtnClose").
                        field.SetValue(target, Resolve(root, attribute.IsSelf ? null : attribute.Path ?? field.Name, field.FieldType, owner));
                        continue;
                    }
                    // "Day?" with (1, 7) gives Day1 .. Day7.
                    Type elementType = field.FieldType.GetElementType();
                    // The array has exactly Count slots. Its paths come only from Path, never from
                    // the field name.
                    Array array = Array.CreateInstance(elementType, attribute.Count);
                    for (int i = 0; i < attribute.Count; i++)
                    {
                        // Every '?' in the path is replaced. For example, "Item?/Icon" with Start
                        // 0 and i 2 gives "Item2/Icon".
                        string path = attribute.Path.Replace("?", (attribute.Start + i).ToString());
                        array.SetValue(Resolve(root, path, elementType, owner), i);
                    }
                    field.SetValue(target, array);
                }
            }
        }

        /// <summary>
        /// A null path means root itself.
        /// </summary>
        private static object Resolve(Transform root, string path, Type type, IAutoInjectUI owner)
        {
            // Find takes a slash-separated path relative to root, such as "Panel/BtnOk".
            Transform node = null == path ? root : root.Find(path);
            if (null == node)
            {
                LogManager.LogError("AutoUIInject: no ", path, " under ", root.name);
                return null;
            }
            if (typeof(GameObject) == type)
            {
                return node.gameObject;
            }
            if (typeof(Transform) == type)
            {
                return node;
            }
            if (typeof(UIElementView).IsAssignableFrom(type))
            {
                // The view's clicks go on to the owner's OnClick. With no owner it gets a null
                // delegate and its clicks go nowhere. The type needs a constructor taking
                // (Transform, PointerDelegate).
                EventTriggerListener.PointerDelegate onClick = null == owner ? null : new EventTriggerListener.PointerDelegate(owner.OnClick);
                return Activator.CreateInstance(type, node, onClick);
            }
            if (typeof(AutoInjectUI).IsAssignableFrom(type))
            {
                AutoInjectUI element = AutoInjectUI.TouchAutoInjectUI(node.gameObject, type);
                // Owner is set after the element's own injection. Its children therefore have the
                // element as their owner, and the element passes its unhandled clicks up to this
                // owner.
                element.Owner = owner;
                return element;
            }
            if (typeof(EventTriggerListener) == type)
            {
                EventTriggerListener listener = node.gameObject.TouchComponent<EventTriggerListener>();
                // With a null owner, whatever delegate the listener already had is kept.
                if (null != owner)
                {
                    listener.OnClickDelegate = owner.OnClick;
                }
                return listener;
            }
            // Any other type is looked up as a component already on the node; nothing is added for
            // it.
            Component component = node.GetComponent(type);
            if (null == component)
            {
                LogManager.LogError("AutoUIInject: no ", type.Name, " on ", path ?? root.name);
            }
            return component;
        }

        public static T TouchAutoInjectUI<T>(this GameObject go) where T : AutoInjectUI
        {
            return AutoInjectUI.TouchAutoInjectUI<T>(go);
        }
    }
}
