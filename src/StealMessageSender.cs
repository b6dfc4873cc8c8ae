/*
 * Builds steal request messages and sends them through the inherited SendMessage; only the attack
 * request sets a field, the target record id.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class StealMessageSender : BasedMessageSender
{
    [Inject]
	public IMessageDispatcher messageDispatcher { get; set; }

	public void StealGetStealListRequest(IEvent data)
    {
        var message = new CsGetStealingVege();
        SendMessage(message);
    }

    public void StealGetRecordRequest(IEvent data)
    {
        // The record list is not requested from the server here; the incoming event is
        // re-dispatched locally under steal_getRecordList.
        messageDispatcher.Dispatch(FarmMessageType.steal_getRecordList, data);
   }

    public void StealGetStealResultRequest(int id)
    {
        var message = new CsStealVegeAttackTarget();
        message.recordId = id;
        SendMessage(message);
    }

    public void StealAddCountRequest()
    {
        var message = new CsStealVegeAddTicket();
        SendMessage(message);
    }


    public void StealFreshNewListRequest()
    {
        var message = new CsFreshTargetUsers();
        SendMessage(message);
    }

    /// <summary>
    /// StealingManager's keep-alive check sends this request.
    /// </summary>
    public void StealCheckHeartBeat()
    {
        var message = new CsStealVegeHeartBeat();
        SendMessage(message);
    }


}
