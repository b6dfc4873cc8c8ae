/*
 * Bridges steal requests raised on the event dispatcher to the message sender. It also starts the
 * repeating tick that drives heartbeat checks. Execute registers one listener per request type and
 * retains the command so those listeners keep working after it returns.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
public class StealCommand : EventCommand
{
    [Inject]
    public StealMessageSender messageSender { get; set; }
    [Inject]
    public StealingManager stealingManager { get; set; }
    public override void Execute()
    {
        Debug.Log("[Steal] StealCommand start.");
        // Without Retain the command would be released once Execute returns, and its listeners
        // would be left bound to a discarded instance.
        Retain();
        dispatcher.AddListener(FarmEventType.StealGetStealListRequest, StealGetStealListRequest);
        dispatcher.AddListener(FarmEventType.StealGetRecordRequest,StealGetRecordRequest);
        dispatcher.AddListener(FarmEventType.StealGetStealResultRequest, StealGetStealResultRequest);
        dispatcher.AddListener(FarmEventType.StealAddCountRequest, StealAddCountRequest);
        dispatcher.AddListener(FarmEventType.StealFreshNewListRequest, StealFreshNewListRequest);

        // Calls StealingManager.OnTick repeatedly; the manager decides on each tick whether a
        // heartbeat is due.
        AsyncTaskUtils.StartRepeatingOneOne(stealingManager.OnTick);
    }


    private void StealGetStealListRequest(IEvent data)
    {
        messageSender.StealGetStealListRequest(data);
    }


    private void StealGetRecordRequest()
    {
        // This request carries no payload, so null is forwarded.
        messageSender.StealGetRecordRequest(null);
    }


    private void StealGetStealResultRequest(IEvent data)
    {
        messageSender.StealGetStealResultRequest((int)data.data);
    }

    private void StealAddCountRequest()
    {
        messageSender.StealAddCountRequest();
    }

    private void StealFreshNewListRequest()
    {
        messageSender.StealFreshNewListRequest();
    }
}
