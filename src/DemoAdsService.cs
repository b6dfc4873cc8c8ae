/*
 * Both rewarded and interstitial shows go through OnAdReward, which logs the show, runs the
 * success callback and then dispatches an AdsEvent on the injected context dispatcher. The
 * readiness checks return fixed values: rewarded and interstitial are always ready, native ads
 * never are, and no video is ever playing.
 */
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

/// <summary>
/// Demo ad service, as ToponAdManager behaves off-device: a rewarded or interstitial request is
/// granted at once and reported as Rewarded on the context dispatcher. Banner and native ads are
/// only logged.
/// </summary>
public class DemoAdsService : AdsServiceLike
{
    /// <summary>
    /// Set by injection under the context dispatcher key; OnAdReward uses it without a null check,
    /// so a show before injection throws.
    /// </summary>
    [Inject(ContextKeys.CONTEXT_DISPATCHER)] public IEventDispatcher contextDispatcher { get; set; }

    public bool IsVideoAdPlaying()
    {
        return false;
    }

    public bool IsRewardedReady()
    {
        return true;
    }

    public void ShowRewarded(object adsEventSource, VoidCallback onSuccess)
    {
        OnAdReward(adsEventSource, AdsShowType.RewardedVideo, onSuccess);
    }

    public bool IsInterstitialReady()
    {
        return true;
    }

    public void ShowInterstitialAd(object adsEventSource, VoidCallback onSuccess = null)
    {
        OnAdReward(adsEventSource, AdsShowType.InterstitialAd, onSuccess);
    }

    public void ShowBannerAd(Rect bannerAdRect)
    {
        Debug.LogFormat("[DemoAds] ShowBannerAd {0}", bannerAdRect);
    }

    public bool IsNativeAdReady()
    {
        return false;
    }

    public void ShowNativeAd(object adsEventSource, Rect nativeAdRect)
    {
        Debug.LogFormat("[DemoAds] ShowNativeAd {0} {1}", adsEventSource, nativeAdRect);
    }

    public void CloseNativeAd()
    {
        Debug.Log("[DemoAds] CloseNativeAd");
    }

    private void OnAdReward(object adsEventSource, AdsShowType showType, VoidCallback onSuccess)
    {
        Debug.LogFormat("[DemoAds] {0} for {1} rewarded", showType, adsEventSource);
        // The callback runs before the dispatch, so its effects are already in place when
        // AdsCommonEvent listeners run; a null callback, such as ShowInterstitialAd's default, is
        // skipped.
        onSuccess?.Invoke();
        contextDispatcher.Dispatch(FarmEventType.AdsCommonEvent,
            new AdsEvent(adsEventSource, showType, AdsActionType.Rewarded, null)
        );
    }
}
