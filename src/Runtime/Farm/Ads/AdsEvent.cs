#pragma warning disable 1591

using AnyThinkAds.Api;

namespace Farm.Ads
{
    /// <summary>
    /// Payload of FarmEventType.AdsCommonEvent: who asked for the ad, its type, what happened, and
    /// the SDK's details of the shown ad when there are any.
    /// </summary>
    public class AdsEvent
    {
        public object EventSource { get; }
        public AdsShowType ShowType { get; }
        public AdsActionType ActionType { get; }
        public ATCallbackInfo AdCallbackInfo { get; }

        public bool IsRewardedVideo => ShowType == AdsShowType.RewardedVideo;
        public bool IsInterstitialAd => ShowType == AdsShowType.InterstitialAd;
        public bool IsBannerAd => ShowType == AdsShowType.BannerAd;
        public bool IsNativeAd => ShowType == AdsShowType.NativeAd;

        public AdsEvent(object eventSource, AdsShowType showType, AdsActionType actionType, ATCallbackInfo adCallbackInfo)
        {
            EventSource = eventSource;
            ShowType = showType;
            ActionType = actionType;
            AdCallbackInfo = adCallbackInfo;
        }
    }

    /// <summary>
    /// ThinkingSdk.OnAdsEvent reports Shown, Clicked and Rewarded. Load and Closed produce no
    /// event.
    /// </summary>
    public enum AdsActionType
    {
        Load = 0,
        Shown = 1,
        Clicked = 2,
        Rewarded = 3,
        Closed = 4
    }
}
