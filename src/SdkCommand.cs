/*
 * Long-lived command: Retain keeps it alive after Execute so that its listeners stay registered.
 * It reports login on GameStarted and passes ad events to SdkManager. It also shows notices when a
 * reward video is on cooldown or still loading.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

/// <summary>
/// 广告相关的命令
/// </summary>
public class SdkCommand : EventCommand
{
    [Inject]
    public SdkManager sdkManager { get; set; }

    public override void Execute()
    {
        Retain();

        dispatcher.AddListener(FarmEventType.AdsCommonEvent, OnAdsCommandEvent);

        dispatcher.AddListener(FarmEventType.GameStarted, OnGameStarted);

        // These events are the ad manager's own string constants, not FarmEventType values.
        dispatcher.AddListener(ToponAdManager.TopOnRewardVideoCDNotReady, ShowRewardVideoCDNotReadyNotice);

        dispatcher.AddListener(ToponAdManager.TopOnRewardVideoLoadNotReady, ShowRewardVideoLoadNotReadyNotice);

        Debug.Log("[Sdk] Command Initialized.");
    }

    void OnGameStarted()
    {
        sdkManager.ReportLogin();
    }

    void OnAdsCommandEvent(IEvent e)
    {
        // The event data must be an AdsEvent or the cast throws.
        AdsEvent eventData = (AdsEvent)e.data;
        sdkManager.ReportAdsEvent(eventData);
    }

    //显示激励视频广告等待太久 通知
    void ShowRewardVideoCDNotReadyNotice(IEvent e)
    {
        float remainCD = (float)e.data;
        // The cooldown is a float: 0.4 becomes 1 and 3.7 truncates to 3, so the notice never shows
        // 0 seconds.
        int remainCD_Int = remainCD < 1 ? 1 : (int)remainCD;
        FarmLandNotice.ShowNotice(string.Format(R.strings.ad_cdNotReady, remainCD_Int));
    }

    //显示激励视频广告等待加载中
    void ShowRewardVideoLoadNotReadyNotice()
    {
        FarmLandNotice.ShowNotice(R.strings.ad_loadNotReady);
    }
}
