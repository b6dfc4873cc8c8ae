/*
 * Links the record panel to the context. The view's GetRecord event becomes an
 * OrderFormGetRecordRequest, the record reply fills the view, and ShowOrderFormPanel asks the hall
 * to reopen the order panel. OnRegister initializes the view before subscribing, and OnRemove
 * drops the context listener it added.
 */
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class OrderFormRecordPanelMediator : EventMediator
{
    [Inject]
    public OrderFormRecordPanelView view { get; set; }// View

    public override void OnRegister()
    {
        view.Init();
        view.dispatcher.AddListener(OrderFormRecordPanelView.GetRecord, GetRecordRequest);
        view.dispatcher.AddListener(OrderFormRecordPanelView.ShowOrderFormPanel, ShowOrderFormPanel);
        view.dispatcher.AddListener(AudioType.ButtonSound, PlayBtnSound);

        dispatcher.AddListener(FarmEventType.OrderFormGetRecordSuccess, GetRecordSuccess);
    }

    /// <summary>
    /// The context listener goes with the mediator, so later record results no longer reach a
    /// removed view.
    /// </summary>
    public override void OnRemove()
    {
        dispatcher.RemoveListener(FarmEventType.OrderFormGetRecordSuccess, GetRecordSuccess);
    }

    private void PlayBtnSound()
    {
        dispatcher.Dispatch(FarmEventType.AudioPlayBtnSound);
    }

    private void GetRecordRequest()
    {
        dispatcher.Dispatch(FarmEventType.OrderFormGetRecordRequest);
    }

    private void ShowOrderFormPanel()
    {
        // Sent when the record view closes, returning the player to the order panel.
        dispatcher.Dispatch(FarmEventType.HallOpenOrderFormInfoPanel);
    }

    private void GetRecordSuccess(IEvent data)
    {
        // The payload is the list built by the message handler's record reply.
        var recordList = (List<OrderReocrdCalss>)data.data;
        view.InitPanel(recordList);
    }

}
