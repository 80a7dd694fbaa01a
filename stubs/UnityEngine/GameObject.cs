// Stand-in for Unity's UnityEngine.GameObject: hierarchy node with components, tag, layer, active state, Find, SendMessage.
// Placeholder objects stand for missing scene/prefab content: Find creates a missing child, GetComponent<T> adds a missing T.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> All = new List<GameObject>();
        internal readonly List<Component> Components = new List<Component>();
        internal bool placeholder, isAsset, keep;
        internal int fieldDepth;
        bool active = true;
        Transform tr;

        public GameObject(string name) : this(name, false, false) { }
        public GameObject(string name, params Type[] components) : this(name, false, components.Contains(typeof(RectTransform)))
        {
            foreach (var t in components) if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
        }
        internal GameObject(string name, bool placeholder, bool rect)
        {
            this.name = name;
            this.placeholder = placeholder;
            tr = rect || placeholder ? new RectTransform() : new Transform();
            tr.gameObject = this;
            Components.Add(tr);
            All.Add(this);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !isAsset && !destroyed && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            active = value;
            if (was && !activeInHierarchy) Deactivated();
            else if (!was && activeInHierarchy) Activate();
        }

        // Wakes and enables the behaviours of the subtree that are now active in the hierarchy.
        internal void Activate()
        {
            if (!activeInHierarchy) return;
            foreach (var c in Components.ToArray()) if (c is Behaviour b && !b.destroyed) b.Woken();
            foreach (var child in tr.Children.ToArray()) child.gameObject.Activate();
        }

        internal void Deactivated()
        {
            foreach (var c in Components.ToArray()) if (c is Behaviour b) b.Disabled();
            foreach (var child in tr.Children.ToArray()) if (child.gameObject.active) child.gameObject.Deactivated();
            foreach (var c in Components) if (c is MonoBehaviour m) m.StopAllCoroutines();
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) Deactivated();
            foreach (var child in tr.Children.ToArray()) child.gameObject.DestroyNow();
            foreach (var c in Components.ToArray()) c.Removed();
            destroyed = true;
            tr.SetParent(null);
            All.Remove(this);
        }

        internal GameObject CloneTree(Dictionary<object, object> map)
        {
            var g = new GameObject(name, placeholder, tr is RectTransform) { tag = tag, layer = layer, active = active };
            map[this] = g;
            map[tr] = g.tr;
            foreach (var c in Components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = g;
                if (c is Behaviour b) ((Behaviour)copy).on = b.on;
                g.Components.Add(copy);
                map[c] = copy;
            }
            tr.CopyTo(g.tr);
            foreach (var child in tr.Children) child.gameObject.CloneTree(map).tr.SetParent(g.tr, false);
            return g;
        }

        // ---- components
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) { return AddComponent(type, false); }
        // Content of a placeholder (scene or prefab) comes with its serialized fields set; a component added at run time has none.
        Component AddComponent(Type type, bool content)
        {
            if (type == typeof(RectTransform) && !(tr is RectTransform)) { ToRect(); return tr; }
            if (typeof(Transform).IsAssignableFrom(type)) return null;
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            Components.Add(c);
            if (content && c is Behaviour fill) Placeholders.FillFields(fill);
            if (c is Behaviour b && activeInHierarchy) b.Woken();
            return c;
        }

        void ToRect()
        {
            var r = new RectTransform { gameObject = this };
            tr.CopyTo(r);
            Transform parent = tr.parent;
            int index = tr.GetSiblingIndex();
            foreach (var child in tr.Children.ToArray()) child.SetParent(r, false);
            tr.SetParent(null, false);
            r.SetParent(parent, false);
            if (parent != null) r.SetSiblingIndex(index);
            Components[0] = tr = r;
        }

        // A placeholder stands for content that would have the component: it gets one.
        Component AddIfPlaceholder(Type t) { return placeholder && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract ? AddComponent(t, true) : null; }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            return Components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed) ?? AddIfPlaceholder(type);
        }
        public T[] GetComponents<T>() { return Components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            return GetComponentsInChildren(type, includeInactive).FirstOrDefault() ?? AddIfPlaceholder(type);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            Collect(type, includeInactive, list);
            return list.ToArray();
        }
        void Collect(Type type, bool includeInactive, List<Component> list)
        {
            if (!includeInactive && !activeInHierarchy) return;
            list.AddRange(Components.Where(type.IsInstanceOfType));
            foreach (var child in tr.Children) child.gameObject.Collect(type, includeInactive, list);
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        public Component GetComponentInParent(Type type)
        {
            // The climb here also looks at inactive objects and destroyed components, while
            // Unity's GetComponentInParent skips components on inactive objects.
            for (var t = tr; t != null; t = t.parent)
            {
                var c = t.gameObject.Components.FirstOrDefault(type.IsInstanceOfType);
                if (c != null) return c;
            }
            return AddIfPlaceholder(type);
        }

        // ---- messages
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            foreach (var c in Components.ToArray())
                if (c is MonoBehaviour m && !m.destroyed) any |= EngineLoop.Messages(m, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        // ---- finding
        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                var starts = All.Where(g => g.name == rootName && g.activeInHierarchy && (g.tr.parent == null || !name.StartsWith("/")));
                foreach (var root in starts.OrderBy(g => g.tr.parent == null ? 0 : 1).ToArray())
                {
                    var t = slash < 0 ? root.tr : root.tr.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return All.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        /// <summary>
        /// Any tag string is accepted here, and one that no active object carries gives null; Unity
        /// throws for a tag that is not defined in the tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return All.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
