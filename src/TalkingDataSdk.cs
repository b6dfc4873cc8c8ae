/*
 * Turns session start and stop, ad events, red-gift events and store requests into
 * TalkingDataPlugin calls. Each tracked event goes through TrackEventKeyValue, which wraps one
 * key/value pair in a parameter dictionary. An ad event is handled in two passes. It is first
 * tracked as a generic show, reward or load event named after its ad type. A rewarded completion
 * of a rewarded video is then tracked again, labelled with its source.
 */
using UnityEngine;

public class TalkingDataSdk : SdkLike
{
    public void Init(string appKey, string channelId)
    {
        Debug.Log("[TalkingDataSdk] Init");
        TalkingDataPlugin.SetExceptionReportEnabled(true);
        TalkingDataPlugin.SessionStarted(appKey, channelId);
    }

    public void TrackEventKeyValue(string action_id, string eventLab, string key, string value)
    {
        var kv = new System.Collections.Generic.Dictionary<string, object>();
        kv.Add(key, value);
        TalkingDataPlugin.TrackEventWithParameters(action_id, eventLab, kv);
    }

    public void OnAdsEvent(AdsEvent data)
    {
        ReportCommonAdsEvent(data);
        ReportRewardAdsEvent(data);
    }

    private void ReportRewardAdsEvent(AdsEvent data)
    {
        Debug.Log($"[TalkingDataSdk] ReportRewardAdsEvent Start.");
        if (data.ActionType == AdsActionType.Rewarded && data.IsRewardedVideo)
        {
            // The event source name serves both as the label and as the parameter value.
            TrackEventKeyValue("REWARD_AD_EVENT", data.EventSource.ToString(), "EventSource", data.EventSource.ToString());
            Debug.Log($"[TalkingDataSdk] ReportRewardAdsEvent Report. action_id={"REWARD_AD_EVENT"}, eventLab={data.EventSource.ToString()},key={"EventSource"},value={data.EventSource.ToString()}");
        }
        Debug.Log($"[TalkingDataSdk] ReportRewardAdsEvent End.");
    }

    private void ReportCommonAdsEvent(AdsEvent data)
    {
        var suffix = ToAdType(data);

        Debug.Log("[TalkingDataSdk] ReportCommandAdsEvent {data}.");
        // Clicked events are accepted but send nothing; any other action type returns before the
        // end log.
        if (data.ActionType == AdsActionType.Shown)
        {
            // For a shown banner this tracks action ADEVENT_BANNER_SHOW with label BANNER_SHOW.
            TrackEventKeyValue("ADEVENT_" + suffix + "_SHOW", suffix + "_SHOW", "adEVENT", "Shown");
        }
        else if (data.ActionType == AdsActionType.Rewarded)
        {
            TrackEventKeyValue("ADEVENT_" + suffix + "_Rewarded", suffix + "_Rewarded", "adEVENT", "Rewarded");
        }
        else if (data.ActionType == AdsActionType.Load)
        {
            TrackEventKeyValue("ADEVENT_" + suffix + "_Load", suffix + "_Load", "adEVENT", "Load");
        } 
        else if (data.ActionType == AdsActionType.Clicked)
        {
        }
        else
        {
            return;
        }
        Debug.Log("[TalkingDataSdk] ReportCommandAdsEvent End.");
    }

    /// <summary>
    /// Banner is checked first, so the first matching flag wins. With no flag set the result stays
    /// REWARD, and splash ads are also reported as REWARD.
    /// </summary>
    private string ToAdType(AdsEvent data)
    {
        string result = "REWARD";
        if (data.IsBannerAd)
        {
            result = "BANNER";
        }
        else if(data.IsRewardedVideo)
        {
            result = "REWARD";
        }
        else if (data.IsInterstitialAd)
        {
            result = "INT";
        }
        else if (data.IsNativeAd)
        {
            result = "NATIVE";
        }

        return result;
    }

    /// <summary>
    /// Values 0, 1 and 2 choose the parameter key; any other value tracks nothing.
    /// </summary>
    public void RedGiftReport(int redType)
    {
        if (redType == 0)
        {
            TrackEventKeyValue("REDEVENT", "REDEVENT", "Normal", "1");
        }
        else if (redType == 1)
        {
            TrackEventKeyValue("REDEVENT", "REDEVENT", "Idle", "1");
        }
        else if (redType == 2)
        {
            TrackEventKeyValue("REDEVENT", "REDEVENT", "Packet", "1");
        }
    }

    public void GoStore(string APP_ID)
    {
        TalkingDataPlugin.GoStore(APP_ID);
        Debug.Log("[TalkingDataSdk] GoStore");
    }
    

    public void Destroy()
    {
        TalkingDataPlugin.SessionStoped();
        Debug.Log("[TalkingDataSdk] onDestroy");
    }
}
