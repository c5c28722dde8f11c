// StrangeIoC stand-in: signals (listeners, one-shot listeners, dispatch, and the hook the command binder runs on).
using System;
using System.Collections.Generic;

namespace strange.extensions.signal.impl
{
    /// <summary>
    /// Keeps each signal's listeners and one-shot listeners, with no duplicates. A dispatch runs
    /// the command binder's hook with the values, then calls a copy of both lists and drops the
    /// one-shot listeners. Signals here take at most two values, unlike StrangeIoC, whose signals
    /// take up to four.
    /// </summary>
    public abstract class BaseSignal
    {
        private readonly List<Delegate> listeners = new List<Delegate>();
        private readonly List<Delegate> onceListeners = new List<Delegate>();

        /// <summary>The command binder's hook: run with the dispatched values before the listeners.</summary>
        internal Action<object[]> commands;

        /// <summary>The types of the dispatched values, in order.</summary>
        internal abstract Type[] ValueTypes { get; }

        protected void Add(Delegate listener, bool once)
        {
            List<Delegate> list = once ? onceListeners : listeners;
            if (!list.Contains(listener))
            {
                list.Add(listener);
            }
        }

        protected void Remove(Delegate listener)
        {
            listeners.Remove(listener);
            onceListeners.Remove(listener);
        }

        /// <summary>Runs the bound commands and returns the listeners to call; one-shot listeners are dropped.</summary>
        protected List<Delegate> Take(params object[] values)
        {
            List<Delegate> all = new List<Delegate>(listeners);
            all.AddRange(onceListeners);
            onceListeners.Clear();
            if (commands != null)
            {
                commands(values);
            }
            return all;
        }
    }

    public class Signal : BaseSignal
    {
        internal override Type[] ValueTypes
        {
            get { return Type.EmptyTypes; }
        }

        public void AddListener(Action listener)
        {
            Add(listener, false);
        }

        public void AddOnce(Action listener)
        {
            Add(listener, true);
        }

        public void RemoveListener(Action listener)
        {
            Remove(listener);
        }

        public void Dispatch()
        {
            foreach (Action listener in Take())
            {
                listener();
            }
        }
    }

    public class Signal<T> : BaseSignal
    {
        internal override Type[] ValueTypes
        {
            get { return new[] { typeof(T) }; }
        }

        public void AddListener(Action<T> listener)
        {
            Add(listener, false);
        }

        public void AddOnce(Action<T> listener)
        {
            Add(listener, true);
        }

        public void RemoveListener(Action<T> listener)
        {
            Remove(listener);
        }

        public void Dispatch(T a)
        {
            foreach (Action<T> listener in Take(a))
            {
                listener(a);
            }
        }
    }

    public class Signal<T, U> : BaseSignal
    {
        internal override Type[] ValueTypes
        {
            get { return new[] { typeof(T), typeof(U) }; }
        }

        public void AddListener(Action<T, U> listener)
        {
            Add(listener, false);
        }

        public void AddOnce(Action<T, U> listener)
        {
            Add(listener, true);
        }

        public void RemoveListener(Action<T, U> listener)
        {
            Remove(listener);
        }

        public void Dispatch(T a, U b)
        {
            foreach (Action<T, U> listener in Take(a, b))
            {
                listener(a, b);
            }
        }
    }
}
