/*
 * Static shortcuts that resolve bound instances from the StrangeIoC injection binder of
 * Context.FirstContext.
 */
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.api;
using strange.framework.api;
using UnityEngine;

public class StrangeIocUtils
{
    public static T GetInstance<T>()
    {
        return GetInstanceInjectionBinder().GetInstance<T>();
    }

    public static T GetInstance<T>(object name)
    {
        var injectionBinder = GetInstanceInjectionBinder();
        // Null when there is no first context yet; the named lookup then returns default(T), such
        // as null for an interface.
        if (injectionBinder == null)
        {
            return default(T);
        }
        return injectionBinder.GetInstance<T>(name);
    }

    public static IEventDispatcher GetContextDispatcher()
    {
        return GetInstance<IEventDispatcher>(ContextKeys.CONTEXT_DISPATCHER);
    }
    
    public static CrossContext GetCrossContext()
    {
        return (CrossContext) Context.FirstContext;
    }

    private static ICrossContextInjectionBinder GetInstanceInjectionBinder()
    {
        // The cast requires the first context to be a CrossContext.
        return ((CrossContext)Context.FirstContext)?.InjectionBinder;
    }
}
