/*
 * Persists two integer counters in PlayerPrefs under prefixed keys. Each reads as 0 until first
 * set, and each setter writes through to PlayerPrefs immediately.
 */
using UnityEngine;

public class SdkLocalStorage
{
    private const string Prefix = "SdkLocalStorage.";

    private const string ReYunRewardedAdsKey = Prefix + "ReYunRewardedAdsKey";
    private const string ReYunRegisterStateKey = Prefix + "ReYunRegisterStateKey";

    public int reYunRewardedAds
    {
        get => PlayerPrefs.GetInt(ReYunRewardedAdsKey, 0);
        set => PlayerPrefs.SetInt(ReYunRewardedAdsKey, value);
    }
    public int reYunRegisterState
    {
        get => PlayerPrefs.GetInt(ReYunRegisterStateKey, 0);
        set => PlayerPrefs.SetInt(ReYunRegisterStateKey, value);
    }
}
