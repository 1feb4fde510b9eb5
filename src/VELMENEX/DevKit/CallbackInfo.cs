using System;
using System.Collections.Generic;

namespace VELMENEX.DevKit
{
    /// <summary>
    /// Callbacks of one request, kept per event kind. Run calls the ones added for that kind, in the
    /// order they were added; a kind with nothing added does nothing.
    /// </summary>
    public class CallbackInfo
    {
        readonly Dictionary<EventType, List<Delegate>> handlers = new Dictionary<EventType, List<Delegate>>();

        public void Add(EventType type, Action callback)
        {
            Store(type, callback);
        }

        /// <summary>
        /// A callback that takes the event's value, e.g. the restored products for 结束.
        /// </summary>
        public void Add<T>(EventType type, Action<T> callback)
        {
            Store(type, callback);
        }

        /// <summary>
        /// Runs the callbacks without an argument; those that need a value wait for Run with one.
        /// </summary>
        public void Run(EventType type)
        {
            foreach (Delegate handler in Handlers(type))
            {
                Action action = handler as Action;
                if (action != null)
                {
                    action();
                }
            }
        }

        /// <summary>
        /// Runs the callbacks that take a T with value, and the callbacks without an argument.
        /// </summary>
        public void Run<T>(EventType type, T value)
        {
            foreach (Delegate handler in Handlers(type))
            {
                Action<T> withValue = handler as Action<T>;
                Action action = handler as Action;
                if (withValue != null)
                {
                    withValue(value);
                }
                else if (action != null)
                {
                    action();
                }
            }
        }

        void Store(EventType type, Delegate callback)
        {
            if (callback == null)
            {
                return;
            }
            List<Delegate> list;
            if (!handlers.TryGetValue(type, out list))
            {
                list = new List<Delegate>();
                handlers.Add(type, list);
            }
            list.Add(callback);
        }

        /// <summary>
        /// A copy, so a callback may add callbacks while they run.
        /// </summary>
        Delegate[] Handlers(EventType type)
        {
            List<Delegate> list;
            if (handlers.TryGetValue(type, out list))
            {
                return list.ToArray();
            }
            return new Delegate[0];
        }
    }
}
