/*
 * Reports app and ad activity to ThinkingAnalytics, tagging each event with the app code, package
 * identifier, app version and a first-active time kept in PlayerPrefs. Set thinkingAppCode and
 * call Initialize before Login or any ad event, because the event properties read both of those
 * values. Login passes the login report and the APP_Open report together to AsyncTaskUtils.Invoke.
 * OnAdsEvent routes shown, rewarded and clicked ad events to OnReportAdThinking, which builds the
 * event name from the action and the ad format.
 */
using UnityEngine;
using System.Collections.Generic;
using ThinkingAnalytics;
using System;
using Farm.Ads;

namespace Commons
{
    public class ThinkingSdk
    {
        /// <summary>
        /// Sent as the appcode property of every event; when it is blank, Initialize only logs an
        /// error and carries on.
        /// </summary>
        private string _thinkingAppCode = "";

        public string thinkingAppCode { get => _thinkingAppCode; set => _thinkingAppCode = value; }

        const string FirstActiveKey = "SDKManager_avatar_first_active_time";

        /// <summary>
        /// Restores the stored first-active time when it parses, otherwise keeps the
        /// construction-time DateTime.Now, and then writes the value back.
        /// </summary>
        public void Initialize()
        {
            if (string.IsNullOrWhiteSpace(_thinkingAppCode))
            {
                Debug.LogError("[ThinkingSdk] _thinkingAppCode null.");
            }

            if (PlayerPrefs.HasKey(FirstActiveKey))
            {
                try
                {
                    var time = PlayerPrefs.GetString(FirstActiveKey);
                    firstActiveTime = DateTime.Parse(time);
                }
                catch (Exception)
                {
                    // On a parse failure firstActiveTime keeps its default, and the write below
                    // replaces the unreadable stored string with it.
                    Debug.LogError("[ThinkingSdk] firstActiveTime null.");
                }
            }
            // Runs on every call: the first launch stores the construction time, and later
            // launches write back the restored value.
            PlayerPrefs.SetString(FirstActiveKey, firstActiveTime.ToString());
        }

        public void Login(string deviceId)
        {
            // Both reports run in one delegate with login first, so APP_Open is tracked after the
            // login call.
            AsyncTaskUtils.Invoke(() =>
            {
                ReportLogin(deviceId);
                ReportAppOpen();
            }, 3);
        }
        /// <summary>
        /// Shown maps to report type 0, Rewarded to 1 and Clicked to 2. Load reports nothing but
        /// still reaches the end log, while Closed and any other action return before it.
        /// </summary>
        public void OnAdsEvent(AdsEvent data)
        {
            Debug.Log("[ThinkingSdk] ReportAdEvent {data}.");
            if (data.ActionType == AdsActionType.Shown)
            {
                OnReportAdThinking(data);
            }
            else if (data.ActionType == AdsActionType.Rewarded)
            {
                OnReportAdThinking(data, 1);
            }
            else if (data.ActionType == AdsActionType.Load)
            {
            }
            else if (data.ActionType == AdsActionType.Clicked)
            {
                OnReportAdThinking(data, 2);
            }
            else
            {
                return;
            }
            Debug.Log("[Sdk] ReportAdEvent End.");

        }
        public void ReportLogin(string deviceId)
        {
            Debug.Log("[ThinkingSdk] ThinkingAnalytics ...");

            string device = deviceId;
            // On Android the SDK's own device ID replaces the deviceId argument; other platforms
            // use the argument as given.
            if (Application.platform == RuntimePlatform.Android)
            {
                device = ThinkingAnalyticsAPI.GetDeviceId();
            }
            string deviceIdToUse = _thinkingAppCode + "@" + device;
            deviceIdToUse = device;
            Debug.Log("ThinkingAnalyticsAPI device:" + device + " deviceIdToUse:" + deviceIdToUse);
            // The login ID sent is the device value alone, with an empty second argument.
            ThinkingAnalyticsAPI.Login(deviceIdToUse,"");
        }
        public void ReportAppOpen()
        {
            Debug.Log("ThinkingAnalyticsAPI OnAppOpen ...");
            // APP_Open carries the package, app code, version and first-active time, the same base
            // properties the ad events use.
            var eventKeyValue = new Dictionary<string, object>() {
                { "packagename", Application.identifier},{ "appcode",_thinkingAppCode },
                {"versionName" ,Application.version},
                {"first_active_time",firstActiveTime }
            };
            ThinkingAnalyticsAPI.Track("APP_Open", eventKeyValue,"");
            Debug.Log("ThinkingAnalyticsAPI OnAppOpen");
        }
        public void OnReportAdThinking(AdsEvent data, int reportType = 0)
        {
            string shortname = ToAdType(data);
            Debug.Log("[ThinkingSdk] ThinkingAnalyticsAPI typename:" + data.ShowType);
            // Ad events without SDK callback details are dropped without being tracked.
            if (data.AdCallbackInfo != null)
            {
                var eventKeyValue = new Dictionary<string, object>() {
                    { "packagename", Application.identifier},{ "appcode",_thinkingAppCode },
                    {"versionName" ,Application.version},
                   {"network_firm_id",data.AdCallbackInfo.network_firm_id},
                {"adsource_index",data.AdCallbackInfo.adsource_index},
                {"adsource_price",data.AdCallbackInfo.adsource_price},
                {"adsource_isheaderbidding",data.AdCallbackInfo.adsource_isheaderbidding},
                {"id",data.AdCallbackInfo.id},
                {"publisher_revenue",data.AdCallbackInfo.publisher_revenue*100.0},
                {"country",data.AdCallbackInfo.country},
                {"precision",data.AdCallbackInfo.precision},
                {"network_placement_id",data.AdCallbackInfo.network_placement_id},
                {"first_active_time",firstActiveTime }
                };
                // The name is a prefix plus ToAdType's result, so reportType 2 on an interstitial
                // gives AD_Click_INT. A reportType outside 0 to 2 leaves only the short type, such
                // as INT.
                string _eventName = "";
                if (reportType == 0) 
                {
                    _eventName = "AD_Show_";
                }
                else if (reportType == 1)
                {
                    _eventName = "AD_Reward_";
                }
                else if (reportType == 2)
                {
                    _eventName = "AD_Click_";
                }

              _eventName += shortname;
                ThinkingAnalyticsAPI.Track(_eventName, eventKeyValue,"");
                Debug.Log("[ThinkingSdk] ThinkingAnalyticsAPI ad:" + _eventName);
            }
        }

        /// <summary>
        /// Checks banner, rewarded, interstitial and native in turn; SplashAd matches none of them
        /// and so reports as REWARD.
        /// </summary>
        private string ToAdType(AdsEvent data)
        {
            string adType = "REWARD";
            if (data.IsBannerAd)
            {
                adType = "BANNER";
            }
            else if (data.IsRewardedVideo)
            {
                adType = "REWARD";
            }
            else if (data.IsInterstitialAd)
            {
                adType = "INT";
            }
            else if (data.IsNativeAd)
            {
                adType = "NATIVE";
            }
            return adType;
        }

        /// <summary>
        /// Set when the instance is constructed; Initialize may overwrite it with the stored value.
        /// </summary>
        private DateTime firstActiveTime = DateTime.Now;

    }
}
