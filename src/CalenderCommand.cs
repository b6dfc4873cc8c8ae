/*
 * Bridges check-in UI events to the network sender. Once executed, the command stays retained and
 * turns each CalenderGetCheckInProgressRequest and CalenderGetRewardRequest event on the context
 * dispatcher into an outgoing message through CalenderMessageSender.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

/// <summary>
/// Client-side check-in state, rebuilt from each server reply; the view fills one reward slot per
/// allReward entry, in list order.
/// </summary>
public class CalenderInfo
{
    public int checkInDayCount { get; set; }
    public int globalSpeedUpUseCount { get; set; }
    public int globalSpeedUpRequirment { get; set; }
    public List<SingleReward> allReward { get; set; }

    public class SingleReward
    {
        public enum RewardState
        {
            DaiLingQu,
            WeiManZu,
            YiLingQu
        }
        public int requireDays { get; set; }
        public float rewardCount { get; set; }
        public bool noTrueCount { get; set; }
        public RewardState rewardState = RewardState.WeiManZu;
    }
}

public class CalenderCommand : EventCommand
{
    [Inject]
    public CalenderMessageSender messageSender { get; set; }

    public override void Execute()
    {
        Debug.Log("[Checkin] CalenderCommand start.");
        // Retain keeps the command from being released after Execute, so the two listeners added
        // next stay bound to a live instance.
        this.Retain();
        dispatcher.AddListener(FarmEventType.CalenderGetCheckInProgressRequest, CalenderGetCheckInProgressRequest);
        dispatcher.AddListener(FarmEventType.CalenderGetRewardRequest, CalenderGetRewardRequest);

        Debug.Log("[Checkin] CalenderCommand end.");
    }

    void CalenderGetCheckInProgressRequest()
    {
        messageSender.CalenderGetCheckInProgressRequest(null);
    }

    void CalenderGetRewardRequest(IEvent data)
    {
        // The payload must be a SingleReward; the mediator forwards the one the view dispatched
        // with GetReward.
        messageSender.CalenderGetRewardRequest((CalenderInfo.SingleReward)data.data);
    }
}
