// StrangeIoC stand-in: the event dispatcher (listeners by key, with or without the event, and dispatch with data).
using System;
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace strange.extensions.dispatcher.eventdispatcher.api
{
    /// <summary>
    /// Keeps listeners for each key, each listener only once, and calls them in the order they were
    /// added, passing the dispatched data wrapped in an event. IEvent here carries only data,
    /// unlike StrangeIoC's, whose events also carry their type and target.
    /// </summary>
    public interface IEvent
    {
        object data { get; }
    }

    public interface IEventDispatcher
    {
        void AddListener(object key, Action callback);

        void AddListener(object key, Action<IEvent> callback);

        void RemoveListener(object key, Action callback);

        void RemoveListener(object key, Action<IEvent> callback);

        void Dispatch(object key, object data = null);
    }
}

namespace strange.extensions.dispatcher.eventdispatcher.impl
{
    public class DispatchedEvent : IEvent
    {
        public object data { get; private set; }

        public DispatchedEvent(object data)
        {
            this.data = data;
        }
    }

    public class EventDispatcher : IEventDispatcher
    {
        private readonly Dictionary<object, List<Delegate>> listeners = new Dictionary<object, List<Delegate>>();

        public void AddListener(object key, Action callback)
        {
            Add(key, callback);
        }

        public void AddListener(object key, Action<IEvent> callback)
        {
            Add(key, callback);
        }

        public void RemoveListener(object key, Action callback)
        {
            Remove(key, callback);
        }

        public void RemoveListener(object key, Action<IEvent> callback)
        {
            Remove(key, callback);
        }

        /// <summary>Calls the key's listeners in the order they were added; one removed meanwhile is skipped.</summary>
        public void Dispatch(object key, object data = null)
        {
            List<Delegate> list;
            if (!listeners.TryGetValue(key, out list))
            {
                return;
            }
            IEvent evt = new DispatchedEvent(data);
            foreach (Delegate callback in list.ToArray())
            {
                if (!list.Contains(callback))
                {
                    continue;
                }
                Action empty = callback as Action;
                if (empty != null)
                {
                    empty();
                }
                else
                {
                    ((Action<IEvent>)callback)(evt);
                }
            }
        }

        private void Add(object key, Delegate callback)
        {
            List<Delegate> list;
            if (!listeners.TryGetValue(key, out list))
            {
                listeners[key] = list = new List<Delegate>();
            }
            if (!list.Contains(callback))
            {
                list.Add(callback);
            }
        }

        private void Remove(object key, Delegate callback)
        {
            List<Delegate> list;
            if (listeners.TryGetValue(key, out list))
            {
                list.Remove(callback);
            }
        }
    }
}
