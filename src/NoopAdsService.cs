using UnityEngine;

/// <summary>
/// Ad service of a build without ads: nothing is shown, and a rewarded or interstitial request
/// succeeds at once so the game's reward flows still run.
/// </summary>
public class NoopAdsService : AdsServiceLike
{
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
        Debug.LogFormat("[NoopAds] ShowRewarded {0}", adsEventSource);
        onSuccess?.Invoke();
    }

    public bool IsInterstitialReady()
    {
        return true;
    }

    public void ShowInterstitialAd(object adsEventSource, VoidCallback onSuccess = null)
    {
        Debug.LogFormat("[NoopAds] ShowInterstitialAd {0}", adsEventSource);
        onSuccess?.Invoke();
    }

    public void ShowBannerAd(Rect bannerAdRect)
    {
    }

    public bool IsNativeAdReady()
    {
        return false;
    }

    public void ShowNativeAd(object adsEventSource, Rect nativeAdRect)
    {
    }

    public void CloseNativeAd()
    {
    }
}
