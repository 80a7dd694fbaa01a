// Stand-in for StrangeIoC's injection binder (strange.extensions.injector.*), written from the game's
// callers: a type (optionally named) bound to a new instance, a singleton or a value; [Inject] on
// fields and properties (private too) and [PostConstruct] after injection.
using System;
using System.Collections.Generic;
using System.Reflection;
using strange.extensions.injector.api;

namespace strange.extensions.injector.api
{
    public interface IInjectionBinding
    {
        IInjectionBinding To<T>();
        IInjectionBinding ToSingleton();
        IInjectionBinding ToValue(object value);
        IInjectionBinding ToName(object name);
    }

    public interface IInjectionBinder
    {
        IInjectionBinding Bind<T>();
        T GetInstance<T>();
        T GetInstance<T>(object name);
    }

    public interface ICrossContextInjectionBinder : IInjectionBinder
    {
    }
}

namespace strange.extensions.injector.impl
{
    public class InjectionBinding : IInjectionBinding
    {
        internal readonly InjectionBinder binder;
        internal readonly Type key;
        internal Type concrete;
        internal object name;
        internal object value;
        internal bool singleton;
        internal bool hasValue;
        internal bool injected;

        internal InjectionBinding(InjectionBinder binder, Type key)
        {
            this.binder = binder;
            this.key = key;
            concrete = key;
        }

        public IInjectionBinding To<T>()
        {
            concrete = typeof(T);
            return this;
        }

        public IInjectionBinding ToSingleton()
        {
            singleton = true;
            return this;
        }

        public IInjectionBinding ToValue(object v)
        {
            value = v;
            hasValue = true;
            singleton = true;
            return this;
        }

        public IInjectionBinding ToName(object n)
        {
            name = n;
            return this;
        }
    }

    public class InjectionBinder : ICrossContextInjectionBinder
    {
        private static readonly Dictionary<Type, Point[]> points = new Dictionary<Type, Point[]>();

        // In binding order; the latest binding of a type and name wins.
        private readonly List<InjectionBinding> bindings = new List<InjectionBinding>();

        // The other live contexts' binders, asked when this one has no binding.
        internal Func<IEnumerable<InjectionBinder>> others;

        public IInjectionBinding Bind<T>()
        {
            return Bind(typeof(T));
        }

        internal InjectionBinding Bind(Type type)
        {
            var b = new InjectionBinding(this, type);
            bindings.Add(b);
            return b;
        }

        public T GetInstance<T>()
        {
            return (T)GetInstance(typeof(T), null);
        }

        public T GetInstance<T>(object name)
        {
            return (T)GetInstance(typeof(T), name);
        }

        public object GetInstance(Type type, object name = null)
        {
            InjectionBinding b = Find(type, name);
            if (b == null)
            {
                // A missing binding throws InvalidOperationException here; StrangeIoC throws its
                // own InjectionException.
                throw new InvalidOperationException("StrangeIoC stand-in: no binding for " + type.FullName +
                    (name == null ? "" : " named " + name));
            }
            return b.binder.Resolve(b);
        }

        internal InjectionBinding FindLocal(Type type, object name)
        {
            for (int i = bindings.Count - 1; i >= 0; i--)
            {
                if (bindings[i].key == type && Equals(bindings[i].name, name))
                {
                    return bindings[i];
                }
            }
            return null;
        }

        internal InjectionBinding Find(Type type, object name)
        {
            InjectionBinding b = FindLocal(type, name);
            // Any other live binder's binding is used here; StrangeIoC shares across contexts only
            // bindings marked CrossContext.
            if (b == null && others != null)
            {
                foreach (InjectionBinder o in others())
                {
                    if (o != this && (b = o.FindLocal(type, name)) != null)
                    {
                        break;
                    }
                }
            }
            return b;
        }

        private object Resolve(InjectionBinding b)
        {
            if (!b.hasValue && !b.singleton)
            {
                return Create(b.concrete, null);
            }
            if (!b.hasValue)
            {
                // Stored before injection, so singletons that inject each other resolve.
                b.value = New(b.concrete);
                b.hasValue = true;
            }
            if (!b.injected)
            {
                b.injected = true;
                if (b.value != null)
                {
                    Inject(b.value, null);
                }
            }
            return b.value;
        }

        internal object Create(Type type, object[] extras)
        {
            object o = New(type);
            Inject(o, extras);
            return o;
        }

        private static object New(Type type)
        {
            if (type.IsAbstract || type.IsInterface)
            {
                throw new InvalidOperationException("StrangeIoC stand-in: cannot create " + type.FullName);
            }
            // Only the parameterless constructor, private ones included, is used here; StrangeIoC
            // can also inject through constructor parameters.
            return Activator.CreateInstance(type, true);
        }

        // Fills the [Inject] members of target, then runs its [PostConstruct] methods. An unnamed
        // member takes the first extra (dispatch arguments, the mediated view) of its type first.
        internal void Inject(object target, object[] extras)
        {
            foreach (Point p in PointsOf(target.GetType()))
            {
                if (p.method != null)
                {
                    p.method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
                    continue;
                }
                object v;
                if (p.name != null || !TryExtra(extras, p.type, out v))
                {
                    v = GetInstance(p.type, p.name);
                }
                p.Set(target, v);
            }
        }

        // extras holds pairs (declared type, value): an exact type match first, then any value
        // of the member's type.
        private static bool TryExtra(object[] extras, Type type, out object v)
        {
            v = null;
            for (int pass = 0; extras != null && pass < 2; pass++)
            {
                for (int i = 0; i + 1 < extras.Length; i += 2)
                {
                    if (pass == 0 ? (Type)extras[i] == type : type != typeof(object) && type.IsInstanceOfType(extras[i + 1]))
                    {
                        v = extras[i + 1];
                        return true;
                    }
                }
            }
            return false;
        }

        // Injection points of a type, base class first, private members of every level included;
        // [PostConstruct] methods come last.
        private static Point[] PointsOf(Type type)
        {
            Point[] result;
            if (points.TryGetValue(type, out result))
            {
                return result;
            }
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            var members = new List<Point>();
            var posts = new List<Point>();
            var seen = new HashSet<MethodInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    var a = f.GetCustomAttribute<InjectAttribute>();
                    if (a != null)
                    {
                        members.Add(new Point { field = f, type = f.FieldType, name = a.name });
                    }
                }
                foreach (PropertyInfo pi in t.GetProperties(flags))
                {
                    var a = pi.GetCustomAttribute<InjectAttribute>();
                    MethodInfo set = pi.GetSetMethod(true);
                    if (a != null && set != null && seen.Add(set.GetBaseDefinition()))
                    {
                        members.Add(new Point { setter = set, type = pi.PropertyType, name = a.name });
                    }
                }
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.GetCustomAttribute<PostConstructAttribute>() != null && seen.Add(m.GetBaseDefinition()))
                    {
                        posts.Add(new Point { method = m });
                    }
                }
            }
            members.AddRange(posts);
            result = members.ToArray();
            points[type] = result;
            return result;
        }

        private class Point
        {
            public FieldInfo field;
            public MethodInfo setter;
            public MethodInfo method;
            public Type type;
            public object name;

            public void Set(object target, object v)
            {
                if (field != null)
                {
                    field.SetValue(target, v);
                }
                else
                {
                    setter.Invoke(target, BindingFlags.DoNotWrapExceptions, null, new[] { v }, null);
                }
            }
        }
    }
}
