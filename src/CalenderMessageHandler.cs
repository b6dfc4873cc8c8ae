/*
 * Turns check-in server replies into CalenderInfo objects and announces them on the context
 * dispatcher. Both the progress reply and the reward reply go through UpdateCheckInInfo, and the
 * reward reply also picks out the claimed entry.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

public class CalenderMessageHandler : EventCommand
{
    [Inject]
    public IMessageDispatcher messageDispatcher { get; set; }

    [Inject(ContextKeys.CONTEXT_DISPATCHER)]
    public IEventDispatcher contextDispathcer { get; set; }

    public override void Execute()
    {
        Retain();
        messageDispatcher.AddListener(FarmMessageType.checkin_getProgress, checkin_getProgress);
        messageDispatcher.AddListener(FarmMessageType.checkin_getReward, checkin_getReward);
        Debug.Log("[Checkin] CalenderMessageHandler Initialized.");
    }

    void checkin_getReward(IEvent data)
    {
        ScCheckInGetReward resp = (ScCheckInGetReward)data.data;
        PsCheckInInfo info = resp.checkInInfo;
        CalenderInfo calInfo = UpdateCheckInInfo(info);
        // Matches requireDays against the reply's dayNumber; Find returns the first match, or null
        // when no entry has that day count.
        CalenderInfo.SingleReward claimedReward = calInfo.allReward.Find(p => p.requireDays == resp.dayNumber);
        if(claimedReward!=null)
        {
            // Dispatched before the progress event, so the success overlay opens before the reward
            // list is redrawn.
            contextDispathcer.Dispatch(FarmEventType.CalenderGetRewardSuccess, claimedReward);
        }
        // Sent even when no claimed entry matched, so the panel still refreshes with the server's
        // state.
        contextDispathcer.Dispatch(FarmEventType.CalenderGetCheckInProgressSuccess, calInfo);
    }

    void checkin_getProgress(IEvent data)
    {
        ScCheckInGetCheckInInfo resp = (ScCheckInGetCheckInInfo)data.data;
        PsCheckInInfo checkinInfo = resp.checkInInfo;
        CalenderInfo info = UpdateCheckInInfo(checkinInfo);
        contextDispathcer.Dispatch(FarmEventType.CalenderGetCheckInProgressSuccess, info);
    }

    /// <summary>
    /// Builds a new object per reply instead of updating an earlier one; entries keep server order,
    /// which the view maps onto its slots by index.
    /// </summary>
    CalenderInfo UpdateCheckInInfo(PsCheckInInfo checkInfo)
    {
        CalenderInfo info = new CalenderInfo();
        info.checkInDayCount = checkInfo.dayNumber;
        info.globalSpeedUpUseCount = checkInfo.progress;
        info.globalSpeedUpRequirment = checkInfo.totalProgress;
        info.allReward = new System.Collections.Generic.List<CalenderInfo.SingleReward>();
        for (int i = 0; i < checkInfo.entries.Count; i++)
        {
            CalenderInfo.SingleReward s = new CalenderInfo.SingleReward();
            s.requireDays = checkInfo.entries[i].dayNumber;
            s.rewardCount = checkInfo.entries[i].displayCashAmount;
            // Code 2 maps to DaiLingQu and 3 to YiLingQu; every other code, including unknown
            // ones, falls back to WeiManZu.
            switch(checkInfo.entries[i].stateCode)
            {
                case 2:
                    s.rewardState = CalenderInfo.SingleReward.RewardState.DaiLingQu;
                    break;
                case 3:
                    s.rewardState = CalenderInfo.SingleReward.RewardState.YiLingQu;
                    break;
                default:
                    s.rewardState = CalenderInfo.SingleReward.RewardState.WeiManZu;
                    break;
            }
            // noTrueCount is false only when noAudit is exactly 1; any other value, such as 0 or
            // 2, makes it true.
            s.noTrueCount = checkInfo.entries[i].noAudit == 1 ? false : true;
            info.allReward.Add(s);
        }
        return info;
    }
}
