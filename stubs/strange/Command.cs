// Stand-in for StrangeIoC's commands (strange.extensions.command.*), written from the game's
// callers: a key (an event key on the context dispatcher, or a signal instance or type) bound to
// command types; each dispatch makes new commands, injects them (the signal's arguments by type)
// and runs Execute.
using System;
using System.Collections.Generic;
using strange.extensions.command.api;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;

namespace strange.extensions.command.api
{
    public interface ICommand
    {
        void Execute();
    }

    public interface ICommandBinding
    {
        ICommandBinding To<T>();
        ICommandBinding Once();
    }

    public interface ICommandBinder
    {
        ICommandBinding Bind(object key);
        ICommandBinding Bind<T>();
    }
}

namespace strange.extensions.command.impl
{
    public class Command : ICommand
    {
        public virtual void Execute()
        {
        }

        // Commands are never pooled or reused here, so one that waits for callbacks needs nothing more.
        public void Retain()
        {
        }
    }

    public class EventCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }
    }

    public class CommandBinding : ICommandBinding
    {
        internal readonly List<Type> commands = new List<Type>();
        internal bool once;

        public ICommandBinding To<T>()
        {
            commands.Add(typeof(T));
            return this;
        }

        public ICommandBinding Once()
        {
            once = true;
            return this;
        }
    }

    public class CommandBinder : ICommandBinder
    {
        private readonly InjectionBinder injector;
        private readonly IEventDispatcher dispatcher;
        private readonly Dictionary<object, CommandBinding> bindings = new Dictionary<object, CommandBinding>();
        private readonly HashSet<object> hooked = new HashSet<object>();

        public CommandBinder(InjectionBinder injector, IEventDispatcher dispatcher)
        {
            this.injector = injector;
            this.dispatcher = dispatcher;
        }

        public ICommandBinding Bind(object key)
        {
            CommandBinding b;
            if (!bindings.TryGetValue(key, out b))
            {
                bindings[key] = b = new CommandBinding();
            }
            if (hooked.Add(key))
            {
                var signal = key as BaseSignal;
                if (signal != null)
                {
                    Type[] types = signal.GetTypes();
                    signal.commandHook += args => Run(key, types, args);
                }
                else
                {
                    dispatcher.AddListener(key, () => Run(key, Type.EmptyTypes, new object[0]));
                }
            }
            return b;
        }

        // A signal type is bound through its one instance (made a singleton if it is not bound yet).
        public ICommandBinding Bind<T>()
        {
            if (!typeof(BaseSignal).IsAssignableFrom(typeof(T)))
            {
                return Bind(typeof(T));
            }
            if (injector.Find(typeof(T), null) == null)
            {
                injector.Bind<T>().ToSingleton();
            }
            return Bind(injector.GetInstance<T>());
        }

        private void Run(object key, Type[] types, object[] args)
        {
            CommandBinding b;
            if (!bindings.TryGetValue(key, out b))
            {
                return;
            }
            if (b.once)
            {
                bindings.Remove(key);
            }
            var extras = new object[types.Length * 2];
            for (int i = 0; i < types.Length; i++)
            {
                extras[i * 2] = types[i];
                extras[i * 2 + 1] = args[i];
            }
            foreach (Type t in b.commands.ToArray())
            {
                ((ICommand)injector.Create(t, extras)).Execute();
            }
        }
    }
}
