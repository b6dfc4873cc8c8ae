/*
 * Retains itself and subscribes to three order-form request events on the context dispatcher,
 * forwarding each one to OrderFormMessageSender. Only the reward request passes data along, as its
 * event payload cast to int.
 */
using strange.extensions.command.impl;
using UnityEngine;

public class OrderFormCommand : EventCommand
{
    [Inject]
    public OrderFormMessageSender messageSender { get; set; }
    public override void Execute()
    {
        Debug.Log("[OrderForm] OrderFormCommand start.");
        // Retain keeps the command alive after Execute returns, so the listeners stay attached;
        // nothing here releases it.
        Retain();


        dispatcher.AddListener(FarmEventType.OrderFormOrderRequest, OrderFormOrderRequest);
        dispatcher.AddListener(FarmEventType.OrderFormGetRewardRequest, OrderFormGetRewardRequest);
        dispatcher.AddListener(FarmEventType.OrderFormGetRecordRequest, OrderFormGetRecordRequest);

        Debug.Log("[OrderForm] OrderFormCommand Initialized.");
    }

    private void OrderFormOrderRequest(strange.extensions.dispatcher.eventdispatcher.api.IEvent data)
    {
        messageSender.OrderFormOrderRequest();
    }

    private void OrderFormGetRewardRequest(strange.extensions.dispatcher.eventdispatcher.api.IEvent data)
    {
        // The event payload must be a boxed int, or the cast throws InvalidCastException.
        messageSender.OrderFormGetRewardRequest((int)data.data);
    }

    private void OrderFormGetRecordRequest(strange.extensions.dispatcher.eventdispatcher.api.IEvent data)
    {
        messageSender.OrderFormGetRecordRequest();
    }

}
