using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

/// <summary>
/// Reaches the running context's bindings from code that is not injected.
/// </summary>
public static class StrangeIocUtils
{
    public static T GetInstance<T>()
    {
        return ((MVCSContext) Context.firstContext).injectionBinder.GetInstance<T>();
    }

    public static IEventDispatcher GetContextDispatcher()
    {
        return ((MVCSContext) Context.firstContext).injectionBinder.GetInstance<IEventDispatcher>(ContextKeys.CONTEXT_DISPATCHER);
    }
}
