// Stand-in for StrangeIoC's event dispatcher (strange.extensions.dispatcher.*), written from the
// game's callers: listeners keyed by any object (compared with Equals, so enums of different types
// never meet), called with the event (EventCallback) or with nothing (EmptyCallback).
using System;
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace strange.extensions.dispatcher
{
    internal class DispatcherNamespace
    {
    }
}

namespace strange.extensions.dispatcher.api
{
    public interface IDispatcher
    {
        void Dispatch(object eventType);
        void Dispatch(object eventType, object data);
    }
}

namespace strange.extensions.dispatcher.eventdispatcher.api
{
    public delegate void EventCallback(IEvent payload);

    public delegate void EmptyCallback();

    /// <summary>
    /// IEvent here exposes only data; StrangeIoC's IEvent also carries type and target.
    /// </summary>
    public interface IEvent
    {
        object data { get; }
    }

    public interface IEventDispatcher : strange.extensions.dispatcher.api.IDispatcher
    {
        void AddListener(object evt, EventCallback callback);
        void AddListener(object evt, EmptyCallback callback);
        void RemoveListener(object evt, EventCallback callback);
        void RemoveListener(object evt, EmptyCallback callback);
    }
}

namespace strange.extensions.dispatcher.eventdispatcher.impl
{
    /// <summary>
    /// StrangeIoC's TmEvent is built from type, target and data; this one keeps data alone.
    /// </summary>
    public class TmEvent : IEvent
    {
        public TmEvent(object data)
        {
            this.data = data;
        }

        public object data { get; private set; }
    }

    public class EventDispatcher : IEventDispatcher
    {
        private readonly Dictionary<object, List<Delegate>> listeners = new Dictionary<object, List<Delegate>>();

        public void AddListener(object evt, EventCallback callback)
        {
            Add(evt, callback);
        }

        public void AddListener(object evt, EmptyCallback callback)
        {
            Add(evt, callback);
        }

        public void RemoveListener(object evt, EventCallback callback)
        {
            Remove(evt, callback);
        }

        public void RemoveListener(object evt, EmptyCallback callback)
        {
            Remove(evt, callback);
        }

        public void Dispatch(object eventType)
        {
            Dispatch(eventType, null);
        }

        // Listeners added while dispatching wait for the next dispatch; removed ones are skipped.
        public void Dispatch(object eventType, object data)
        {
            List<Delegate> list;
            if (eventType == null || !listeners.TryGetValue(eventType, out list) || list.Count == 0)
            {
                return;
            }
            IEvent evt = data as IEvent ?? new TmEvent(data);
            foreach (Delegate d in list.ToArray())
            {
                if (!list.Contains(d))
                {
                    continue;
                }
                if (d is EmptyCallback)
                {
                    ((EmptyCallback)d)();
                }
                else
                {
                    ((EventCallback)d)(evt);
                }
            }
        }

        private void Add(object evt, Delegate callback)
        {
            if (evt == null || callback == null)
            {
                return;
            }
            List<Delegate> list;
            if (!listeners.TryGetValue(evt, out list))
            {
                listeners[evt] = list = new List<Delegate>();
            }
            if (!list.Contains(callback))
            {
                list.Add(callback);
            }
        }

        private void Remove(object evt, Delegate callback)
        {
            List<Delegate> list;
            if (evt != null && listeners.TryGetValue(evt, out list))
            {
                list.Remove(callback);
            }
        }
    }
}
