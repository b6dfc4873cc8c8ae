/*
 * Mediates the order panel. It relays the view's requests to the context dispatcher as farm
 * events: refresh orders, claim a reward, open the record panel and play the button sound. It
 * feeds the context's order and reward results back into the view. OnRegister must run first,
 * since it initializes the view and subscribes every handler. After a claim succeeds, it shows the
 * reward popup and requests the order list again, so the rows refresh through the same path as the
 * first load.
 */
using System.Collections.Generic;
using Zalrevik;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class OrderFormInfoPanelMediator : EventMediator
{
    [Inject]
    public OrderFormInfoPanelView view { get; set; }// View

    [Inject]
    public FarmlandManager farmlandManager { get; set; }

    /// <summary>
    /// Earliest timestamp after which a new claim is accepted; zero lets the first claim through.
    /// </summary>
    private int getRewardReadyTime = 0;//CD

    private int getRewardCDTime = 1;

    public override void OnRegister()
    {
        base.OnRegister();
        view.Init();

        view.dispatcher.AddListener(OrderFormInfoPanelView.GetOrderProgress, GetOrderProgress);
        view.dispatcher.AddListener(OrderFormInfoPanelView.TakeReward, TakeRewardRequest);
        view.dispatcher.AddListener(OrderFormInfoPanelView.ShowRecordPanelEvent, ShowRecordPanel);
        view.dispatcher.AddListener(AudioType.ButtonSound, PlayBtnSound);

        //MVC
        dispatcher.AddListener(FarmEventType.OrderFormGetOrderSuccess, OrderFormGetOrderSuccess);
        dispatcher.AddListener(FarmEventType.OrderFormGetRewardSuccess, OrderFormGetRewardSuccess);
    }

    private void PlayBtnSound()
    {
        dispatcher.Dispatch(FarmEventType.AudioPlayBtnSound);
    }

    private void ShowRecordPanel()
    {
        view.HidePanel();
        dispatcher.Dispatch(FarmEventType.HallOpenOrderFormRecordPanel);
    }

    private void TakeRewardRequest(IEvent data)
    {
        // Claims are throttled: a claim at time T sets the ready time to T+1, and because the
        // check is strictly greater, the next claim passes only at T+2 or later in the timestamp's
        // units.
        int time = StringUtils.GetTimeStamp();
        if (time > getRewardReadyTime)
        {
            int id = (int)data.data;
            getRewardReadyTime = time + getRewardCDTime;
            dispatcher.Dispatch(FarmEventType.OrderFormGetRewardRequest, id);
        }
    }

    private void GetOrderProgress()
    {
        dispatcher.Dispatch(FarmEventType.OrderFormOrderRequest);
    }

    //MVC

    private void OrderFormGetOrderSuccess(IEvent data)
    {
        var orderList = (List<OrderFormClass>)data.data;
        foreach (var item in orderList)
        {
            // Resolves each order's sprite name to a load path before the view reads spritePath.
            item.spritePath = farmlandManager.GetPlantSprite(item.spriteName);
        }
        view.InitOrderPanel(orderList);
    }

    private void OrderFormGetRewardSuccess(IEvent data)
    {
        var rewardOrder = (OrderFormClass)data.data;
        view.ShowRewardPanel(rewardOrder);

        //Re-get update order on OrderFormInfoPanelView
        dispatcher.Dispatch(FarmEventType.OrderFormOrderRequest);
    }

}
