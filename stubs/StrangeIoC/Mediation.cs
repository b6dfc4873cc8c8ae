// Replacement for StrangeIoC's mediation, written from its callers: a View registers with the context it finds above
// it (on Awake, on Start, or through bubbleToContext); its bound mediators are added beside it, given the view,
// injected, and told OnRegister; OnRemove when the view is destroyed.
using System;
using System.Collections.Generic;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace strange.extensions.mediation.impl
{
    public class View : MonoBehaviour
    {
        bool _autoRegister = true;

        public bool autoRegisterWithContext { get { return _autoRegister; } set { _autoRegister = value; } }

        public bool registeredWithContext { get; set; }

        protected virtual void Awake()
        {
            if (autoRegisterWithContext && !registeredWithContext) bubbleToContext(this, true, false);
        }

        protected virtual void Start()
        {
            if (autoRegisterWithContext && !registeredWithContext) bubbleToContext(this, true, true);
        }

        protected virtual void OnDestroy() { bubbleToContext(this, false, false); }

        // Finds the context above the view; on the final try, a view with none above it joins the first context.
        protected virtual void bubbleToContext(MonoBehaviour view, bool toAdd, bool finalTry)
        {
            Context context = null;
            for (var t = view.transform; t != null && context == null; t = t.parent)
            {
                context = t.GetComponent<ContextView>()?.context as Context;
            }
            if (context == null && finalTry) context = Context.firstContext as Context;
            if (context == null) return;
            if (toAdd)
            {
                registeredWithContext = true;
                context.AddView(view);
            }
            else if (registeredWithContext)
            {
                registeredWithContext = false;
                context.RemoveView(view);
            }
        }
    }

    public class Mediator : MonoBehaviour
    {
        public virtual void PreRegister() { }

        public virtual void OnRegister() { }

        public virtual void OnRemove() { }
    }

    public class EventMediator : Mediator
    {
        [Inject(strange.extensions.context.api.ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }
    }

    public class MediationBinding
    {
        internal readonly List<Type> mediators = new List<Type>();

        public MediationBinding To<T>() where T : Mediator
        {
            mediators.Add(typeof(T));
            return this;
        }
    }

    public class MediationBinder
    {
        readonly Dictionary<Type, MediationBinding> _bindings = new Dictionary<Type, MediationBinding>();

        public MediationBinding Bind<T>()
        {
            var binding = new MediationBinding();
            _bindings[typeof(T)] = binding;
            return binding;
        }

        internal IEnumerable<Type> MediatorsOf(Type viewType)
        {
            return _bindings.TryGetValue(viewType, out var binding) ? binding.mediators : (IEnumerable<Type>)new Type[0];
        }
    }
}
