// Stand-in for StrangeIoC's mediation (strange.extensions.mediation.*), written from the game's
// callers. A View registers when it wakes with the context that binds its type (the context whose
// view is above it, else one whose MediationBinder binds the type, else the first context): the view
// is injected, then each bound mediator is added to its GameObject, injected (the view included)
// and told OnRegister; OnRemove when the view is destroyed.
using System;
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using UnityEngine;

namespace strange.extensions.mediation.api
{
    public interface IMediationBinding
    {
        IMediationBinding To<T>();
    }

    public interface IMediationBinder
    {
        IMediationBinding Bind<T>();
    }
}

namespace strange.extensions.mediation.impl
{
    public class Mediator : MonoBehaviour
    {
        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }

    public class EventMediator : Mediator
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }
    }

    public class MediationBinding : IMediationBinding
    {
        internal readonly List<Type> mediators = new List<Type>();

        public IMediationBinding To<T>()
        {
            mediators.Add(typeof(T));
            return this;
        }
    }

    public class MediationBinder : IMediationBinder
    {
        private readonly InjectionBinder injector;
        private readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();

        public MediationBinder(InjectionBinder injector)
        {
            this.injector = injector;
        }

        public IMediationBinding Bind<T>()
        {
            MediationBinding b;
            if (!bindings.TryGetValue(typeof(T), out b))
            {
                bindings[typeof(T)] = b = new MediationBinding();
            }
            return b;
        }

        internal bool Binds(Type viewType)
        {
            return bindings.ContainsKey(viewType);
        }

        internal void Register(View view)
        {
            injector.Inject(view, null);
            MediationBinding b;
            if (!bindings.TryGetValue(view.GetType(), out b))
            {
                return;
            }
            var extras = new object[] { view.GetType(), view };
            foreach (Type t in b.mediators)
            {
                var m = (Mediator)view.gameObject.AddComponent(t);
                injector.Inject(m, extras);
                view.mediators.Add(m);
                m.OnRegister();
            }
        }
    }

    public class View : MonoBehaviour
    {
        // Views that found no context yet; each context's start retries them.
        private static readonly List<View> waiting = new List<View>();

        internal readonly List<Mediator> mediators = new List<Mediator>();
        internal bool registered;

        protected virtual void Awake()
        {
            if (!registered)
            {
                Register(this, false);
            }
        }

        protected virtual void Start()
        {
            if (!registered)
            {
                Register(this, true);
            }
        }

        protected virtual void OnDestroy()
        {
            waiting.Remove(this);
            foreach (Mediator m in mediators.ToArray())
            {
                m.OnRemove();
            }
            mediators.Clear();
        }

        public virtual void ShowVisible(bool visible)
        {
            gameObject.SetActive(visible);
        }

        internal static void RegisterWaiting()
        {
            foreach (View v in waiting.ToArray())
            {
                if (v != null && !v.registered)
                {
                    Register(v, true);
                }
            }
        }

        private static void Register(View view, bool fallback)
        {
            MVCSContext c = Find(view, fallback);
            if (c != null)
            {
                RegisterWith(view, c);
            }
            else if (fallback && !waiting.Contains(view))
            {
                waiting.Add(view);
            }
        }

        private static void RegisterWith(View view, MVCSContext c)
        {
            view.registered = true;
            waiting.Remove(view);
            c.mediation.Register(view);
            // Inactive views below this one do not wake yet; they join now, as their parent's users
            // reach them before they are shown.
            foreach (View child in view.GetComponentsInChildren<View>(true))
            {
                if (!child.registered && !child.gameObject.activeInHierarchy)
                {
                    RegisterWith(child, Find(child, false) ?? c);
                }
            }
        }

        // The context whose view is above this view, unless only another context binds its type.
        private static MVCSContext Find(View view, bool fallback)
        {
            var live = new List<MVCSContext>();
            foreach (Context c in Context.Live)
            {
                if (c is MVCSContext)
                {
                    live.Add((MVCSContext)c);
                }
            }
            Type type = view.GetType();
            MVCSContext up = null;
            MVCSContext bound = live.Find(c => c.mediation.Binds(type));
            for (Transform t = view.transform; t != null && up == null; t = t.parent)
            {
                up = live.Find(c => c.contextView.gameObject == t.gameObject);
            }
            if (up != null && (bound == null || up.mediation.Binds(type)))
            {
                return up;
            }
            if (bound != null || !fallback)
            {
                return bound;
            }
            return live.Count > 0 ? live[0] : null;
        }
    }
}
