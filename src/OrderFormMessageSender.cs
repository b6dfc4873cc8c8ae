/*
 * Builds the three outgoing order requests: list orders, claim one order by itemDefId, and list
 * claim records. Each is a new message object sent through SendMessage. None of them holds state
 * between calls.
 */
using Zalrevik;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.command.impl;

public class OrderFormMessageSender : BasedMessageSender
{

    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    public void OrderFormOrderRequest()
    {
        SendMessage(new CsMarketGetItemList());
    }

    /// <summary>
    /// itemDefId is the order's, taken from the row's claim tap.
    /// </summary>
    public void OrderFormGetRewardRequest(int itemDefId)
    {
        var request = new CsMarketExchange();
        request.itemDefId = itemDefId;
        SendMessage(request);
    }

    public void OrderFormGetRecordRequest()
    {
        SendMessage(new CsMarketGetExchangeRecordList());
    }

}
