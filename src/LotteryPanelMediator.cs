/*
 * Connects the lottery panel view to the rest of the game through events. View events for drawing,
 * exchanging, showing or hiding the native ad and the button sound become global dispatches. The
 * global success events that come back are turned into view updates. A reward list is requested on
 * register and again on each later enable, and the result feeds view.InitRewardList. A successful
 * draw stores the new info and reward on the view and starts its spin coroutine; a successful
 * exchange replaces the view's info and refreshes the bag.
 */
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class LotteryPanelMediator : EventMediator
{
    /// <summary>请求按钮冷却时间,限制发送请求频率 </summary>
    private int requestCDTime = 1;

    /// <summary> 请求准备时间时间戳 </summary>
    private int requestReadyTime = 0;

    [Inject]
    public LotteryPanelView view { get; set; }

    [Inject]
    public AdsServiceLike serviceLike { get; set; }

    /// <summary> 检查请求冷却时间 </summary>
    private bool CheckRequestCDTime()
    {
        // Throttles by timestamp: a call passes only when the current stamp is past
        // requestReadyTime, and each pass pushes that mark requestCDTime ahead. With a cooldown of
        // 1 and a pass at stamp 100, the mark becomes 101, a call at 101 is refused and the next
        // pass needs 102.
        int currentTimeStamp = StringUtils.GetTimeStamp();
        if (currentTimeStamp > requestReadyTime)
        {
            requestReadyTime = currentTimeStamp + requestCDTime;
            return true;
        }
        return false;
    }

    public override void OnRegister()
    {
        view.Init();
        view.eventDispatcher.AddListener(LotteryPanelView.ShowNativeAD, ShowNativeAD);
        view.eventDispatcher.AddListener(LotteryPanelView.HideNativeAD, HideNativeAD);
        view.eventDispatcher.AddListener(LotteryPanelView.PlayLotteryEvent, PlayLotteryRequest);
        view.eventDispatcher.AddListener(LotteryPanelView.ExchangeItem, ExchangeItemRequest);
        view.eventDispatcher.AddListener(AudioType.ButtonSound, PlayBtnSound);
        dispatcher.AddListener(FarmEventType.LotteryGetRewardListSuccess, LotteryGetRewardListSuccess);
        dispatcher.AddListener(FarmEventType.LotteryPlaySuccess, LotteryPlaySuccess);
        dispatcher.AddListener(FarmEventType.LotteryExchangeItemSuccess, LotteryExchangeItemSuccess);
        GetRewardList();
    }

    private void OnEnable()
    {
        // The dispatcher is still unset before injection, so the request is skipped then;
        // afterwards each re-enable asks for a fresh reward list.
        if (dispatcher != null)
        {
            GetRewardList();
        }
    }

    /// <summary> 播放按钮点击音效 </summary>
    private void PlayBtnSound()
    {
        dispatcher.Dispatch(FarmEventType.AudioPlayBtnSound);
    }

    private void GetRewardList()
    {
        dispatcher.Dispatch(FarmEventType.LotteryGetRewardListRequest);
    }

    private void PlayLotteryRequest()
    {
        if (view.LotteryInfo.remainCount <= 0)
        {
            FarmLandNotice.ShowNotice(R.strings.lottery_noDrawCount);
        }
        else
        {
            if (view.LotteryInfo.remianFreeCount <= 0)
            {
                // With no free draws left, the draw request is sent only from the rewarded-ad
                // completion callback, tagged with PropId.RewardVideoAd instead of 0.
                serviceLike.ShowRewarded(EventSource.LotteryDraw, () => dispatcher.Dispatch(FarmEventType.LotteryPlayRequest, PropId.RewardVideoAd));
            }
            else
            {
                dispatcher.Dispatch(FarmEventType.LotteryPlayRequest, 0);
            }
        }
    }

    /// <summary> 显示原生广告 </summary>
    private void ShowNativeAD()
    {
        dispatcher.Dispatch(FarmEventType.HallShowNativeAD, view.ADRect.GetChild(0));
    }

    /// <summary> 隐藏原生广告 </summary>
    private void HideNativeAD()
    {
        dispatcher.Dispatch(FarmEventType.HallHideNativeAD);
    }

    private void ExchangeItemRequest(IEvent data)
    {
        if (CheckRequestCDTime())
        {
            dispatcher.Dispatch(FarmEventType.LotteryExchangeItemRequest, data.data);
        }
    }

    private void LotteryGetRewardListSuccess(IEvent data)
    {
        view.InitRewardList((LotteryInfo)data.data);
    }

    private void LotteryPlaySuccess(IEvent data)
    {
        var rewardData = (List<object>)data.data;
        var reward = (LotteryReward)rewardData[0];
        var info = (LotteryInfo)rewardData[1];
        // The new info is kept aside in temp_info and applied only when the reward panel closes,
        // so counts on screen stay unchanged while the wheel spins.
        view.temp_info = info;
        view.lotteryReward = reward;
        // lotteryRewards is the list the wheel was filled from, in slot order.
        int rewardIndex = view.lotteryRewards.FindIndex((p) => p.id == reward.id);
        StartCoroutine(view.PlayLottery(rewardIndex));
    }

    private void LotteryExchangeItemSuccess(IEvent data)
    {
        var datas = (List<object>)data.data;
        var item = (LotteryItem)datas[0];
        var info = (LotteryInfo)datas[1];
        if (item.id == 4001 || item.id == 4002)
        {
            view.ShowExchangeSuccessPanel(item);
        }
        view.LotteryInfo = info;
        view.FreshBag();
    }
}
