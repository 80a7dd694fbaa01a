// Stand-in for StrangeIoC's contexts (strange.extensions.context.*), written from the game's callers.
// A context made on a MonoBehaviour (its context view) maps its bindings, then starts: MapBindings,
// PostBindings, then ContextEvent.START on its dispatcher. Several contexts live at once;
// FirstContext is the first one made, and a binding missing in one context is looked up in the others.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.api
{
    public enum ContextKeys
    {
        CONTEXT_VIEW,
        CONTEXT_DISPATCHER
    }

    public enum ContextEvent
    {
        START
    }

    public enum ContextStartupFlags
    {
    }

    public interface IContext
    {
    }
}

namespace strange.extensions.context.impl
{
    // A component that holds a context, for a context view that is not the game's own root class.
    public class ContextView : MonoBehaviour
    {
        public IContext context { get; set; }
    }

    public class Context : IContext
    {
        internal static readonly List<Context> live = new List<Context>();

        // The first context made whose view still lives.
        public static IContext FirstContext
        {
            get { return Live.Count > 0 ? Live[0] : null; }
        }

        public Context(MonoBehaviour view, ContextStartupFlags flags)
        {
            contextView = view;
            live.Add(this);
            AddCoreComponents();
            Start();
        }

        public MonoBehaviour contextView { get; private set; }

        // The contexts whose view is not destroyed, oldest first.
        internal static List<Context> Live
        {
            get
            {
                live.RemoveAll(c => c.contextView == null);
                return live;
            }
        }

        protected virtual void AddCoreComponents()
        {
        }

        public virtual IContext Start()
        {
            MapBindings();
            PostBindings();
            View.RegisterWaiting();
            Launch();
            return this;
        }

        public virtual void Launch()
        {
        }

        protected virtual void MapBindings()
        {
        }

        protected virtual void PostBindings()
        {
        }
    }

    public class CrossContext : Context
    {
        public CrossContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        public ICrossContextInjectionBinder InjectionBinder { get; private set; }

        internal InjectionBinder injector
        {
            get { return (InjectionBinder)InjectionBinder; }
        }

        protected override void AddCoreComponents()
        {
            var binder = new InjectionBinder();
            binder.others = OtherBinders;
            InjectionBinder = binder;
            binder.Bind<GameObject>().ToValue(contextView.gameObject).ToName(ContextKeys.CONTEXT_VIEW);
        }

        private static IEnumerable<InjectionBinder> OtherBinders()
        {
            foreach (Context c in Live.ToArray())
            {
                if (c is CrossContext)
                {
                    yield return ((CrossContext)c).injector;
                }
            }
        }
    }

    public class MVCSContext : CrossContext
    {
        public MVCSContext(MonoBehaviour view) : base(view, default(ContextStartupFlags))
        {
        }

        public MVCSContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
        }

        public IEventDispatcher dispatcher { get; private set; }
        public ICommandBinder CommandBinder { get; private set; }
        public IMediationBinder MediationBinder { get; private set; }

        internal MediationBinder mediation
        {
            get { return (MediationBinder)MediationBinder; }
        }

        // The context dispatcher is a named singleton; an unnamed IEventDispatcher is a new one each
        // time (a view's own local dispatcher).
        protected override void AddCoreComponents()
        {
            base.AddCoreComponents();
            dispatcher = new EventDispatcher();
            InjectionBinder.Bind<IEventDispatcher>().ToValue(dispatcher).ToName(ContextKeys.CONTEXT_DISPATCHER);
            InjectionBinder.Bind<IEventDispatcher>().To<EventDispatcher>();
            CommandBinder = new CommandBinder(injector, dispatcher);
            MediationBinder = new MediationBinder(injector);
        }

        public override void Launch()
        {
            dispatcher.Dispatch(ContextEvent.START);
        }
    }
}
