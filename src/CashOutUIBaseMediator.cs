/*
 * Base mediator holding an injected ad service and task model, with an overridable PlayBtnSound
 * that dispatches the global button-sound event.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using Task;

public class CashOutUIBaseMediator : EventMediator {
    [Inject]
    public AdsServiceLike adsService { get; set; }

    [Inject]
    public TaskModel taskModel { get; set; }
    public virtual void PlayBtnSound()
    {
        dispatcher.Dispatch(FarmEventType.AudioPlayBtnSound);
    }

    
}
