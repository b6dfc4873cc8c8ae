/*
 * Event mediator base that makes its inherited dispatcher public and passes named views to the
 * injected ViewRegistry.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class BasedMediator : EventMediator
{
    public IEventDispatcher contextDispatcher { get { return dispatcher; } }

    [Inject]
    public ViewRegistry viewRegistry { get; set; }

    protected void AddView(object name, View view)
    {
        viewRegistry.AddView(name, view);
    }
}
