// Stands in for Sigtrap.Relays: Relay, Relay<T> and Relay<T, U>, type-safe events. Listeners added
// with AddListener stay until removed; those added with AddOnce run at the next Dispatch only.
// Written from the calls in src.
using System;
using System.Collections.Generic;

namespace Sigtrap.Relays
{
    public abstract class RelayBase<TDelegate> where TDelegate : Delegate
    {
        private readonly List<TDelegate> listeners = new List<TDelegate>();
        private readonly List<TDelegate> onceListeners = new List<TDelegate>();

        /// <summary>False (and nothing added) when the listener is already there and duplicates are not allowed.</summary>
        public bool AddListener(TDelegate listener, bool allowDuplicates = false)
        {
            if (!allowDuplicates && listeners.Contains(listener)) {
                return false;
            }
            listeners.Add(listener);
            return true;
        }

        /// <summary>Adds a listener that is removed when it next runs.</summary>
        public bool AddOnce(TDelegate listener, bool allowDuplicates = false)
        {
            if (!allowDuplicates && onceListeners.Contains(listener)) {
                return false;
            }
            onceListeners.Add(listener);
            return true;
        }

        /// <summary>Removes one copy of the listener, whichever way it was added; false if it was not there.</summary>
        public bool RemoveListener(TDelegate listener)
        {
            return listeners.Remove(listener) | onceListeners.Remove(listener);
        }

        public void RemoveAll(bool removePersistentListeners = true, bool removeOneTimeListeners = true)
        {
            if (removePersistentListeners) {
                listeners.Clear();
            }
            if (removeOneTimeListeners) {
                onceListeners.Clear();
            }
        }

        public bool Contains(TDelegate listener)
        {
            return listeners.Contains(listener) || onceListeners.Contains(listener);
        }

        /// <summary>
        /// The listeners to run for one Dispatch, in the order added; the one-time ones are taken
        /// off first, so a listener may add or remove listeners while it runs.
        /// </summary>
        protected TDelegate[] TakeListeners()
        {
            var all = new TDelegate[listeners.Count + onceListeners.Count];
            listeners.CopyTo(all);
            onceListeners.CopyTo(all, listeners.Count);
            onceListeners.Clear();
            return all;
        }
    }

    public class Relay : RelayBase<Action>
    {
        public void Dispatch()
        {
            foreach (var listener in TakeListeners()) {
                listener();
            }
        }
    }

    public class Relay<T> : RelayBase<Action<T>>
    {
        public void Dispatch(T a)
        {
            foreach (var listener in TakeListeners()) {
                listener(a);
            }
        }
    }

    public class Relay<T, U> : RelayBase<Action<T, U>>
    {
        public void Dispatch(T a, U b)
        {
            foreach (var listener in TakeListeners()) {
                listener(a, b);
            }
        }
    }

    public class Relay<T, U, V, W> : RelayBase<Action<T, U, V, W>>
    {
        public void Dispatch(T a, U b, V c, W d)
        {
            foreach (var listener in TakeListeners()) {
                listener(a, b, c, d);
            }
        }
    }
}
