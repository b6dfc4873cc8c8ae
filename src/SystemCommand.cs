/*
 * Registers listeners for system-level events and turns them into SystemManager calls. It also
 * forwards rewarded-video callback data to the server as a client report. Execute retains the
 * command, so it stays alive and its listeners keep receiving events after Execute returns.
 */
using System;
using UnityEngine;

using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

using TinyFarm.System;

/// <summary>
/// Report type keys passed to CsSystemClientReport as its first argument.
/// </summary>
public class ClientReportType
{
    public const String AdsShownCallbackInfo = "AdsShownCallbackInfo";   
}

public class SystemCommand : EventCommand
{

    [Inject]
    public SystemManager systemManager { get; set; }

    [Inject]
    public SystemMessageSender systemMessageSender { get; set; }



    public override void Execute()
    {
        Retain();
        Debug.Log("[System] SystemCommand start.");

        dispatcher.AddListener(FarmEventType.SystemRemoteGameOptionsReq, OnSystemRemoteGameOptionsReq);
        dispatcher.AddListener(FarmEventType.SystemGetGfuncInfo, OnSystemGetGfuncInfo);
        dispatcher.AddListener(FarmEventType.SystemResetPeriod, OnResetPeriodReq);

        dispatcher.AddListener(FarmEventType.AdsCommonEvent, OnAdsCommonEvent);


        Debug.Log("[System] SystemCommand Initialized.");
    }

    private void OnAdsCommonEvent(IEvent e)
    {
        AdsEvent data = (AdsEvent)e.data;
        // Only a rewarded video that reached the Rewarded action is reported. The ?. yields null
        // when no callback info is attached, and nothing is sent then.
        if(data.IsRewardedVideo && data.ActionType == AdsActionType.Rewarded)
        {
            string originJsonString = data.AdCallbackInfo?.getOriginJSONString();
            if(originJsonString != null)
            {
                systemMessageSender.CsSystemClientReport(ClientReportType.AdsShownCallbackInfo, originJsonString);
            }
        }
    }

    private void OnSystemRemoteGameOptionsReq()
    {
        Debug.Log("[System] OnSystemRemoteGameOptionsReq");
        this.systemManager.RequestGpvOptions();
    }

    private void OnSystemGetGfuncInfo()
    {
        this.systemManager.RequestGfuncInfo();
    }

    private void OnResetPeriodReq()
    {
        this.systemManager.ResetPeriod();
    }

}
