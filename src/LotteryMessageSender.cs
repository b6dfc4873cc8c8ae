/*
 * Builds lottery request messages and passes them to the inherited SendMessage: draws carry a
 * price type and exchanges a prop def id, while the reward-list request sends a bare
 * CsGetLotteryInfo and ignores its event argument.
 */
using strange.extensions.dispatcher.eventdispatcher.api;

public class LotteryMessageSender : BasedMessageSender
{
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    public void LotteryGetRewardListRequest(IEvent data)
    {
        CsGetLotteryInfo request = new CsGetLotteryInfo();
        SendMessage(request);
    }

    public void LotteryGetBagInfoRequest(IEvent data)
    {
    }

    public void LotteryPlayRequest(int type)
    {
        CsLotteryDraw request = new CsLotteryDraw();
        request.priceType = type;
        SendMessage(request);
    }

    public void LotteryExchangeItemRequest(int id)
    {
        CsLotteryExchangeItem request = new CsLotteryExchangeItem();
        request.propDefId = id;
        SendMessage(request);
    }
}
