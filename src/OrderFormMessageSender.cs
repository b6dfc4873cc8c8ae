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
    /// obj is the order's itemDefId, taken from the row's claim tap.
    /// </summary>
    public void OrderFormGetRewardRequest(int obj)
    {
        var request = new CsMarketExchange();
        request.itemDefId = obj;//id
        SendMessage(request);
    }

    public void OrderFormGetRecordRequest()
    {
        SendMessage(new CsMarketGetExchangeRecordList());
    }

}
