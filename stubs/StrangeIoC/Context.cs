// Replacement for StrangeIoC's context, written from its callers: MVCSContext maps its bindings when it is made and
// fires ContextEvent.START on Launch; the context view, the context dispatcher and local dispatchers are bound for it.
using System;
using System.Collections.Generic;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector.impl;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.api
{
    [Flags]
    public enum ContextStartupFlags { AUTOMATIC = 0, MANUAL_MAPPING = 1, MANUAL_LAUNCH = 2 }

    public enum ContextEvent { START }

    public enum ContextKeys { CONTEXT, CONTEXT_VIEW, CONTEXT_DISPATCHER }

    public interface IContext
    {
        IContext Launch();
        void AddView(object view);
        void RemoveView(object view);
    }
}

namespace strange.extensions.context.impl
{
    public class ContextView : MonoBehaviour
    {
        public IContext context { get; set; }

        protected virtual void OnDestroy() { (context as Context)?.OnRemove(); }
    }

    public abstract class Context : IContext
    {
        public static IContext firstContext;

        public object contextView { get; private set; }

        readonly List<object> _waiting = new List<object>();
        bool _bound;

        protected Context(object view, ContextStartupFlags flags)
        {
            // A later context is never linked to the first here; StrangeIoC adds it to the first
            // context, which is what makes cross-context bindings reach it.
            if (firstContext == null) firstContext = this;
            contextView = view;
            // With MANUAL_MAPPING the constructor returns before addCoreComponents runs, so the
            // binders stay null until Start; StrangeIoC's context makes its core components before
            // it checks this flag.
            if ((flags & ContextStartupFlags.MANUAL_MAPPING) != 0) return;
            Start();
            if ((flags & ContextStartupFlags.MANUAL_LAUNCH) == 0) Launch();
        }

        /// <summary>
        /// Start never calls Launch here; StrangeIoC's Start launches unless MANUAL_LAUNCH was
        /// given, so with this stub a context made with MANUAL_MAPPING must also be launched by its
        /// caller.
        /// </summary>
        public virtual Context Start()
        {
            addCoreComponents();
            mapBindings();
            postBindings();
            _bound = true;
            foreach (var view in _waiting.ToArray()) AddView(view);
            _waiting.Clear();
            return this;
        }

        protected virtual void addCoreComponents() { }

        protected virtual void mapBindings() { }

        protected virtual void postBindings() { }

        public abstract IContext Launch();

        // A view that comes before the bindings exist is mediated once they do.
        public void AddView(object view)
        {
            if (_bound) mediateView(view);
            else _waiting.Add(view);
        }

        public virtual void RemoveView(object view) { }

        protected abstract void mediateView(object view);

        public virtual void OnRemove()
        {
            if (firstContext == this) firstContext = null;
        }
    }

    public class MVCSContext : Context
    {
        public InjectionBinder injectionBinder { get; private set; }
        public CommandBinder commandBinder { get; private set; }
        public MediationBinder mediationBinder { get; private set; }

        readonly Dictionary<object, List<Mediator>> _mediators = new Dictionary<object, List<Mediator>>();

        public MVCSContext(MonoBehaviour view) : this(view, ContextStartupFlags.AUTOMATIC) { }

        public MVCSContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags) { }

        protected override void addCoreComponents()
        {
            injectionBinder = new InjectionBinder();
            commandBinder = new CommandBinder(injectionBinder);
            mediationBinder = new MediationBinder();
            // Only the context view and the dispatchers are bound; StrangeIoC's MVCSContext also
            // binds the context itself under ContextKeys.CONTEXT and its binders, so an [Inject]
            // of those finds no binding and throws here.
            injectionBinder.Bind<GameObject>().ToValue(((MonoBehaviour)contextView).gameObject).ToName(ContextKeys.CONTEXT_VIEW);
            var dispatcher = new EventDispatcher { trigger = commandBinder.Trigger };
            injectionBinder.Bind<IEventDispatcher>().ToValue(dispatcher).ToName(ContextKeys.CONTEXT_DISPATCHER);
            injectionBinder.Bind<IEventDispatcher>().To<EventDispatcher>();
        }

        public override IContext Launch()
        {
            injectionBinder.GetInstance<IEventDispatcher>(ContextKeys.CONTEXT_DISPATCHER).Dispatch(ContextEvent.START);
            return this;
        }

        protected override void mediateView(object view)
        {
            injectionBinder.Inject(view, null);
            var given = new Dictionary<Type, object>();
            for (var t = view.GetType(); t != typeof(View) && t != null; t = t.BaseType) given[t] = view;
            var list = new List<Mediator>();
            foreach (var type in mediationBinder.MediatorsOf(view.GetType()))
            {
                var mediator = (Mediator)((Component)view).gameObject.AddComponent(type);
                injectionBinder.Inject(mediator, given);
                mediator.PreRegister();
                mediator.OnRegister();
                list.Add(mediator);
            }
            _mediators[view] = list;
        }

        public override void RemoveView(object view)
        {
            if (!_mediators.TryGetValue(view, out var list)) return;
            _mediators.Remove(view);
            foreach (var mediator in list) mediator.OnRemove();
        }
    }
}
