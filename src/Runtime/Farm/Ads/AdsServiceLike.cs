/*
 * Defines the ad provider and ad format enums, plus the contracts for an ads service and for a
 * listener notified when an ad is shown, rewards, is clicked or closes.
 */
using UnityEngine;

namespace Farm.Ads
{
    public enum AdsProvider
    {
        Noop,
        Demo,
        TopOn
    }

    public enum AdsShowType
    {
        RewardedVideo,
        InterstitialAd,
        BannerAd,
        NativeAd,
        SplashAd,
    }
    
    public interface AdsServiceLike
    {
        bool IsVideoAdPlaying();
        bool IsRewardedReady();
        void ShowRewarded(object adsEventSource, VoidCallback onSuccess);
        bool IsInterstitialReady();
        /// <summary>
        /// The success callback is optional only for interstitials; showing a rewarded ad requires
        /// one.
        /// </summary>
        void ShowInterstitialAd(object adsEventSource, VoidCallback onSuccess=null);
        void ShowBannerAd(Rect bannerAdRect);
        bool IsNativeAdReady();
        void ShowNativeAd(object adsEventSource, Rect nativeAdRect);
        void CloseNativeAd();
    }

    public interface AdsEventListenerLike
    {
        void OnAdShown();

        void OnAdReward();

        void OnAdClicked();

        void OnAdClosed();
    }
}
