/*
 * Converts lottery server replies into client model objects and republishes them on the context
 * dispatcher. Each reply arriving on the message dispatcher is cast to its message class, mapped
 * through ReturnInfo, ReturnItem or RetrunReward, and sent out as a success event. Play and
 * exchange replies send a two-element list holding the drawn or exchanged entry and the refreshed
 * LotteryInfo. Sprite paths are built from prop def ids, and prop defs come from GameDefManager.
 */
using strange.extensions.command.impl;
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;


public class LotteryMessageHandler : EventCommand
{
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispathcer { get; set; }

    [Inject]
    public GameDefManager gameDefManager { get; set; }

    public override void Execute()
    {
        // Retain keeps this command alive after Execute so the message listeners stay registered.
        Retain();
        messageDispatcher.AddListener(FarmMessageType.lottery_getRewardList, lottery_getRewardList);
        messageDispatcher.AddListener(FarmMessageType.lottery_playLottery, lottery_playLottery);
        messageDispatcher.AddListener(FarmMessageType.lottery_exchangeItem, lottery_exchangeItem);
    }

    private void lottery_playLottery(IEvent data)
    {
        ScLotteryDraw sc = (ScLotteryDraw)data.data;
        PsLotterySlot info = sc.selectSlot;
        LotteryReward reward = RetrunReward(info);

        LotteryInfo lotteryInfo = ReturnInfo(sc.lotteryInfo);

        // Listeners read this list by position: index 0 is the drawn LotteryReward, index 1 the
        // updated LotteryInfo.
        List<object> param = new List<object>();
        param.Add(reward);
        param.Add(lotteryInfo);

        // Every successful draw also requests a daily quest progress refresh, sent before the
        // success event.
        contextDispathcer.Dispatch(FarmEventType.DailyQuestGetProgressRequest);
        contextDispathcer.Dispatch(FarmEventType.LotteryPlaySuccess, param);
    }

    private void lottery_exchangeItem(IEvent data)
    {
        ScLotteryExchangeItem sc = (ScLotteryExchangeItem)data.data;
        PsLotteryItem info = sc.exchangeItem;
        LotteryItem item = ReturnItem(info);

        LotteryInfo lotteryInfo = ReturnInfo(sc.lotteryInfo);

        // Same layout as the draw reply: index 0 is the exchanged LotteryItem, index 1 the updated
        // LotteryInfo.
        List<object> param = new List<object>();
        param.Add(item);
        param.Add(lotteryInfo);

        contextDispathcer.Dispatch(FarmEventType.LotteryExchangeItemSuccess, param);
    }

    private void lottery_getRewardList(IEvent data)
    {
        ScGetLotteryInfo sc = (ScGetLotteryInfo)data.data;
        PsLotteryInfo scInfo = sc.lotteryInfo;
        LotteryInfo lotteryInfo = ReturnInfo(scInfo);
        
        contextDispathcer.Dispatch(FarmEventType.LotteryGetRewardListSuccess, lotteryInfo);
    }

    private LotteryInfo ReturnInfo(PsLotteryInfo scInfo)
    {
        LotteryInfo lotteryInfo = new LotteryInfo();
        lotteryInfo.remainCount = scInfo.remainingTimes;
        lotteryInfo.remianFreeCount = scInfo.remainingFreeTimes;
        // Both dates fill the localized lottery_timeText format as {0} and {1}; in the yyyy/MM/dd
        // pattern the slash is replaced by the current culture's date separator.
        lotteryInfo.timeDelay = string.Format(R.strings.lottery_timeText, scInfo.activityBeginTime.ToString("yyyy/MM/dd"), scInfo.activityEndTime.ToString("yyyy/MM/dd"));
        lotteryInfo.allReward = new List<LotteryReward>();
        // Slots keep server order in allReward; a null slots or items list throws on Count.
        for (int i = 0; i < scInfo.slots.Count; i++)
        {
            PsLotterySlot psLotterySlot = scInfo.slots[i];
            lotteryInfo.allReward.Add(RetrunReward(psLotterySlot));
        }
        lotteryInfo.bag = new List<LotteryItem>();
        for (int i = 0; i < scInfo.items.Count; i++)
        {
            PsLotteryItem psLotteryItem = scInfo.items[i];
            lotteryInfo.bag.Add(ReturnItem(psLotteryItem));
        }
        return lotteryInfo;
    }

    LotteryItem ReturnItem(PsLotteryItem psLotteryItem)
    {
        LotteryItem lotteryItem = new LotteryItem();
        lotteryItem.stateCode = psLotteryItem.stateCode;
        // The item id is the prop def id, which LotteryCommand sends back as the exchange
        // request's propDefId.
        lotteryItem.id = psLotteryItem.propDefId;
        lotteryItem.currentCount = psLotteryItem.number;
        lotteryItem.requireCount = psLotteryItem.totalProgress;
        lotteryItem.imagePath = RetrunLotterySpirtePath(psLotteryItem.propDefId);
        lotteryItem.propDef = gameDefManager.GetPropDefById(psLotteryItem.propDefId);
        return lotteryItem;
    }

    LotteryReward RetrunReward(PsLotterySlot psLotterySlot)
    {
        LotteryReward lotteryReward = new LotteryReward();
        // id is the slot def id, while rewardItemId, propDef and imagePath all come from the
        // rewarded prop def id.
        lotteryReward.id = psLotterySlot.slotDefId;
        lotteryReward.rewardItemCount = psLotterySlot.rewardNumber;
        lotteryReward.rewardItemId = psLotterySlot.rewardPropDefId;
        lotteryReward.propDef = gameDefManager.GetPropDefById(psLotterySlot.rewardPropDefId);
        lotteryReward.imagePath = RetrunLotterySpirtePath(psLotterySlot.rewardPropDefId);
        return lotteryReward;
    }

    /// <summary>
    /// Small icon path: id 12 gives TinyFarm/LotterySprite/12s, while ReturnRewardPanelSpritePath
    /// gives TinyFarm/LotterySprite/12b.
    /// </summary>
    string RetrunLotterySpirtePath(int itemId)
    {
        return string.Format("TinyFarm/LotterySprite/{0}s", itemId);
    }

    /// <summary>
    /// Static, so it can be called without a handler instance.
    /// </summary>
    public static string ReturnRewardPanelSpritePath(int itemId)
    {
        return string.Format("TinyFarm/LotterySprite/{0}b", itemId);
    }
}
