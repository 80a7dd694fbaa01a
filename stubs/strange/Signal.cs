// Stand-in for StrangeIoC's signals (strange.extensions.signal.impl), written from the game's
// callers: typed listeners (AddListener, RemoveListener, RemoveAllListeners) called by
// Dispatch, which then runs the commands bound to the signal instance.
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    public abstract class BaseSignal
    {
        // Set by the command binder: runs the bound commands with the dispatch arguments.
        internal Action<object[]> commandHook;

        // The declared argument types, in order.
        public abstract Type[] GetTypes();

        protected void RunCommands(params object[] args)
        {
            if (commandHook != null)
            {
                commandHook(args);
            }
        }
    }

    public abstract class BaseSignal<TDelegate> : BaseSignal where TDelegate : Delegate
    {
        private readonly List<TDelegate> listeners = new List<TDelegate>();

        public void AddListener(TDelegate callback)
        {
            if (callback != null && !listeners.Contains(callback))
            {
                listeners.Add(callback);
            }
        }

        public void RemoveListener(TDelegate callback)
        {
            listeners.Remove(callback);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        // The listeners to call for one dispatch.
        protected TDelegate[] Take()
        {
            return listeners.ToArray();
        }
    }

    public class Signal : BaseSignal<Action>
    {
        public override Type[] GetTypes()
        {
            return Type.EmptyTypes;
        }

        public void Dispatch()
        {
            foreach (Action a in Take())
            {
                a();
            }
            RunCommands();
        }
    }

    public class Signal<T> : BaseSignal<Action<T>>
    {
        public override Type[] GetTypes()
        {
            return new[] { typeof(T) };
        }

        public void Dispatch(T arg)
        {
            foreach (Action<T> a in Take())
            {
                a(arg);
            }
            RunCommands(arg);
        }
    }

    public class Signal<T, U> : BaseSignal<Action<T, U>>
    {
        public override Type[] GetTypes()
        {
            return new[] { typeof(T), typeof(U) };
        }

        public void Dispatch(T arg1, U arg2)
        {
            foreach (Action<T, U> a in Take())
            {
                a(arg1, arg2);
            }
            RunCommands(arg1, arg2);
        }
    }
}
