/*
 * Connects CalenderInfoPanelView to the rest of the game. View requests become context events, and
 * success events coming back fill the panel or open its reward overlay. Reward requests pass
 * through a short cooldown, while progress requests are forwarded unthrottled.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
public class CalenderInfoPanelMediator : EventMediator
{
    /// <summary>
    /// Timestamp that now must exceed before the next reward request is accepted; it starts at 0,
    /// so the first request passes.
    /// </summary>
    int requestReadyTime;
    int requestCDTime = 1;

    [Inject]
    public CalenderInfoPanelView view { get; set; }

    /// <summary>
    /// 1秒的请求cd
    /// </summary>
    /// <returns></returns>
    bool CheckRequestCDTime()
    {
        int now = StringUtils.GetTimeStamp();
        // Trace with requestCDTime 1: a request at 100 sets the ready time to 101, so requests at
        // 100 and 101 are refused and the next one is accepted at 102.
        if (now > requestReadyTime)
        {
            requestReadyTime = now + requestCDTime;
            return true;
        }
        else
        {
            Debug.LogWarning("未到请求cd时间");
            return false;
        }
    }
    public override void OnRegister()
    {
        // Init runs before the listeners are added; it hooks the overlay's close button.
        view.Init();
        view.dispatcher.AddListener(CalenderInfoPanelView.GetCheckInProgress, GetCheckProgressRequest);
        view.dispatcher.AddListener(CalenderInfoPanelView.GetReward, GetRewardRequest);
        view.dispatcher.AddListener(AudioType.ButtonSound, PlayBtnSound);
        dispatcher.AddListener(FarmEventType.CalenderGetCheckInProgressSuccess, GetProgressComplete);
        dispatcher.AddListener(FarmEventType.CalenderGetRewardSuccess, ShowRewardPanel);
    }


    void PlayBtnSound()
    {
        dispatcher.Dispatch(FarmEventType.AudioPlayBtnSound);
    }

    void GetCheckProgressRequest()
    {
        dispatcher.Dispatch(FarmEventType.CalenderGetCheckInProgressRequest);
    }

    void GetRewardRequest(IEvent data)
    {
        // Refused clicks are dropped, not queued.
        if (CheckRequestCDTime())
        {
            dispatcher.Dispatch(FarmEventType.CalenderGetRewardRequest, data.data);
        }
    }

    void GetProgressComplete(IEvent data)
    {
        view.InitPanel((CalenderInfo)data.data);
    }

    void ShowRewardPanel(IEvent data)
    {
        CalenderInfo.SingleReward rew = (CalenderInfo.SingleReward)data.data;
        view.ShowGetRewardSuccessPanel(rew);
    }
}
