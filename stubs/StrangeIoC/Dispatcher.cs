// Replacement for StrangeIoC's event dispatcher, written from its callers: listeners with or without the event,
// Dispatch(type[, data]); the context's dispatcher also fires the commands bound to the event.
using System;
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class InjectAttribute : Attribute
{
    public InjectAttribute() { }

    public InjectAttribute(object name) { this.name = name; }

    public object name { get; private set; }
}

[AttributeUsage(AttributeTargets.Method)]
public class PostConstructAttribute : Attribute { }

[AttributeUsage(AttributeTargets.Method)]
public class DeconstructAttribute : Attribute { }

namespace strange.extensions.dispatcher.eventdispatcher.api
{
    public delegate void EventCallback(IEvent payload);

    public delegate void EmptyCallback();

    public interface IEvent
    {
        object type { get; set; }
        IEventDispatcher target { get; set; }
        object data { get; set; }
    }

    public interface IEventDispatcher
    {
        void AddListener(object evt, EventCallback callback);
        void AddListener(object evt, EmptyCallback callback);
        void RemoveListener(object evt, EventCallback callback);
        void RemoveListener(object evt, EmptyCallback callback);
        bool HasListener(object evt, EventCallback callback);
        bool HasListener(object evt, EmptyCallback callback);
        void Dispatch(object eventType);
        void Dispatch(object eventType, object data);
    }
}

namespace strange.extensions.dispatcher.eventdispatcher.impl
{
    public class TmEvent : IEvent
    {
        public object type { get; set; }
        public IEventDispatcher target { get; set; }
        public object data { get; set; }
    }

    public class EventDispatcher : IEventDispatcher
    {
        readonly Dictionary<object, List<Delegate>> _listeners = new Dictionary<object, List<Delegate>>();

        // Set on the context's dispatcher: runs the commands bound to an event.
        internal Action<IEvent> trigger;

        void Add(object evt, Delegate callback)
        {
            if (!_listeners.TryGetValue(evt, out var list)) _listeners[evt] = list = new List<Delegate>();
            if (!list.Contains(callback)) list.Add(callback);
        }

        void Remove(object evt, Delegate callback)
        {
            if (_listeners.TryGetValue(evt, out var list)) list.Remove(callback);
        }

        bool Has(object evt, Delegate callback) { return _listeners.TryGetValue(evt, out var list) && list.Contains(callback); }

        public void AddListener(object evt, EventCallback callback) { Add(evt, callback); }
        public void AddListener(object evt, EmptyCallback callback) { Add(evt, callback); }
        public void RemoveListener(object evt, EventCallback callback) { Remove(evt, callback); }
        public void RemoveListener(object evt, EmptyCallback callback) { Remove(evt, callback); }
        public bool HasListener(object evt, EventCallback callback) { return Has(evt, callback); }
        public bool HasListener(object evt, EmptyCallback callback) { return Has(evt, callback); }

        public void Dispatch(object eventType) { Dispatch(eventType, null); }

        public void Dispatch(object eventType, object data)
        {
            // Data is always wrapped in a new event here, even when it already is an IEvent;
            // StrangeIoC passes a given IEvent on as the payload itself.
            var evt = new TmEvent { type = eventType, target = this, data = data };
            trigger?.Invoke(evt);
            if (!_listeners.TryGetValue(eventType, out var list)) return;
            foreach (var callback in list.ToArray())
            {
                if (callback is EventCallback withEvent) withEvent(evt);
                else ((EmptyCallback)callback)();
            }
        }
    }
}
