/*
 * Turns server replies for the order feature into models and context events. Execute retains the
 * command and subscribes three handlers on the message dispatcher. Each handler casts the reply,
 * converts its items and dispatches a success event that the order or record mediator receives. A
 * reward reply also bumps a locally stored count of claimed orders and dispatches
 * SystemGetGfuncInfo before announcing the reward.
 */
using Zalrevik;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.command.impl;
using UnityEngine;

public class OrderFormMessageHandler : EventCommand
{
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispathcer { get; set; }

    public override void Execute()
    {
        Debug.Log("[OrderForm] OrderFormMessageHandler start.");
        // Retain keeps the command alive after Execute returns, so the listeners stay subscribed.
        Retain();
        messageDispatcher.AddListener(FarmMessageType.orderForm_getOrder, orderForm_getOrder);
        messageDispatcher.AddListener(FarmMessageType.orderForm_takeOrderReward, orderForm_takeOrderReward);
        messageDispatcher.AddListener(FarmMessageType.orderForm_getRecord, orderForm_getRecord);

        Debug.Log("[OrderForm] OrderFormMessageHandler Initialized.");
    }

    private void orderForm_getOrder(IEvent data)
    {
        var originalData = data.data as ScMarketGetItemList;

        var orderForms = CollectionUtils.Collect(originalData.marketItemList, ConvertOrderMessageToModel);
        contextDispathcer.Dispatch(FarmEventType.OrderFormGetOrderSuccess, orderForms);
    }

    /// <summary>
    /// Maps one market item to the order model. The list reply and the reward reply both use it, so
    /// the view gets the same fields from each.
    /// </summary>
    private static OrderFormClass ConvertOrderMessageToModel(PsMarketItem source)
    {
        OrderFormClass res = new OrderFormClass();
        res.itemDefId = source.itemDefId;
        res.name = source.title;
        res.requireCount = source.targetNumber;
        res.totalCount = source.progress;
        // funcType 2 carries the sprite id in funcParam; any other type falls back to the
        // rewarded video's.
        if (source.funcType == 2)
            res.spriteName = source.funcParam;
        else
            res.spriteName = PropId.RewardVideoAd;
        res.notureRewardCount = source.noAudit != 1; //0:not jianshen; 1:not notureRewardCount (jianshen)
        // Tag and state are parsed from the item's fields, with None and buzu passed as the
        // defaults.
        res.tag = EnumUtils.Parse(source.label, OrderFormClass.OrderTag.None);
        res.state = EnumUtils.Parse(source.stateCode, OrderFormClass.OrderState.buzu);
        res.rewardCount = source.displayCashAmount;
        res.shenHeNotice = source.exchangeRequireText;

        return res;
    }

    private void orderForm_takeOrderReward(IEvent data)
    {
        var resultData = data.data as ScMarketExchange;
        var reward = ConvertOrderMessageToModel(resultData.marketItem);

        // Counter of claimed orders kept in PlayerPrefs: with no key stored it becomes 1, with 4
        // stored it becomes 5.
        int completeOrderCount = 0;
        if (PlayerPrefs.HasKey(HallConst.CompleteOrderCount))
        {
            completeOrderCount = PlayerPrefs.GetInt(HallConst.CompleteOrderCount);
        }
        completeOrderCount++;
        PlayerPrefs.SetInt(HallConst.CompleteOrderCount, completeOrderCount);

        contextDispathcer.Dispatch(FarmEventType.SystemGetGfuncInfo);
        contextDispathcer.Dispatch(FarmEventType.OrderFormGetRewardSuccess, reward);
    }

    private void orderForm_getRecord(IEvent data)
    {
        var originalData = data.data as ScMarketGetExchangeRecordList;
        // Each exchange record becomes an OrderReocrdCalss; its name comes from labelText, not
        // from a title.
        var recordList = CollectionUtils.Collect(originalData.recordList, source =>
        new OrderReocrdCalss
        {
            time = source.createTime,
            stateCode = source.stateCode,
            reward = source.amount,
            productId = source.productId,
            name = source.labelText
        });
        contextDispathcer.Dispatch(FarmEventType.OrderFormGetRecordSuccess, recordList);
    }

}
