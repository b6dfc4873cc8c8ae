/*
 * Builds the analytics reporters from environment properties after injection, then fans login and
 * ad events out to whichever reporters exist. TalkingDataSdk and TipSdk are always created.
 * ReYunSdk, AppLogSdk, Play800Sdk and ThinkingSdk exist only when configuration enables them,
 * which is why calls on them are null-conditional. Ad events also feed a persisted rewarded-ad
 * counter that triggers a single register call on ReYunSdk.
 */
using System.Collections.Generic;
using Commons;
using Zalrevik;
using UnityEngine;

public class SdkManager
{
    [Inject]
    public IEnvironment environment { get; set; }
    
    private AppChannelType _channelType;

    private IDictionary<object, SdkLike> _sdkMap = new Dictionary<object, SdkLike>();
    
    private TalkingDataSdk _talkingDataSdk;
    private ReYunSdk _reYunSdk;
    private AppLogSdk _appLogSdk;
    private Play800Sdk _play800Sdk;

    private ThinkingSdk _thinkingSdk;

    private TipSdk _tipSdk;
    
    private int registerNum = 1;
    
    private string _deviceId;
    
    private SdkLocalStorage _sdkLocalStorage = new SdkLocalStorage();


    [PostConstruct]
    public void Initialize()
    {
        var env = environment;
        _channelType = (AppChannelType) env.GetProperty<int>("app-channel-type");
        
        _talkingDataSdk = new TalkingDataSdk();
        _talkingDataSdk.Init(env["social.talking-data.app-key"], env["social.talking-data.channel-id"]);

        // miss-report is a percent chance of skipping ReYunSdk. With 30, Random.Range(0, 100)
        // yields 0 to 99, and only draws of 30 to 99 (70 in 100) create it. A value of 0 or less
        // always creates it; 100 or more never does.
        int missReport = env.GetProperty<int>("social.re-yun.miss-report");
        if (missReport <= 0 || UnityEngine.Random.Range(0, 100) >= missReport)
        {
            _reYunSdk = new ReYunSdk();
            _reYunSdk.init(env["social.re-yun.app-key"], env["social.re-yun.channel-id"]);
        }

        if (env.GetProperty<int>("social.app-log.state") == 1)
        {
            _appLogSdk = new AppLogSdk();
            _appLogSdk.onInitSDK(env["social.app-log.aid"], env["social.app-log.channel-id"]);
        }

        if (env.GetProperty<int>("social.play800.state") == 1)
        {
            _play800Sdk = new Play800Sdk();
            // Sends the activation log directly; Play800Sdk.Init would do the same thing.
            _play800Sdk.SendActivateLog();
        }

        if (env.GetProperty<int>("social.thinking.state") == 1)
        {
            Debug.Log("[SdkManager]  ThinkingShuSdk ");
            _thinkingSdk = new ThinkingSdk();
            _thinkingSdk.thinkingAppCode = env["social.thinking.app-code"];
            _thinkingSdk.Initialize();
        }

        _tipSdk = new TipSdk();
        _tipSdk.gtype = env["social.tip.gtype"];
        _tipSdk.md5key = env["social.tip.md5key"];
        _tipSdk.Initialize();

        // Cached once here and used as the account id for every reporter in the methods below.
        _deviceId = GameUtils.GetDeviceID();
        
        Debug.Log($"[SdkManager] Initialize channelType: {_channelType}");
    }

    [Deconstruct]
    public void Destroy()
    {
        _talkingDataSdk?.Destroy();
    }
    
    public void ReportLogin()
    {
        _reYunSdk?.login(_deviceId);
        _appLogSdk?.onLogin(_deviceId);
        _play800Sdk?.SendLoginLog();
        _tipSdk?.ReportDevice(_deviceId);
        _thinkingSdk?.Login(_deviceId);
        // Calls the static plugin directly rather than going through _talkingDataSdk.
        TalkingDataPlugin.OnLogin(_deviceId, TalkingDataAccountType.ANONYMOUS, "user");
        Debug.Log("[Sdk] ReportLogin End");
    }

    public void ReportAdsEvent(AdsEvent data)
    {
        _talkingDataSdk?.OnAdsEvent(data);
        _thinkingSdk?.OnAdsEvent(data);
        _tipSdk?.ReportAdEvent(_deviceId, data);
        
        OnAdsEventReYun(data);
        
        Debug.Log("[Sdk] ReportAdEvent End.");
    }

    /// <summary>
    /// Counts rewarded completions of rewarded videos in PlayerPrefs across sessions. When the
    /// count moves from 4 to 5, register is sent and the stored flag is set, so it is never sent
    /// again. The flag is set even when _reYunSdk is null, so a skipped ReYunSdk never registers
    /// later either.
    /// </summary>
    private void OnAdsEventReYun(AdsEvent data)
    {
        // This local constant hides the registerNum field of the same name.
        const int registerNum = 5;//观看5次激励视频上报
        if (data.IsRewardedVideo)
        {
            if (data.ActionType == AdsActionType.Rewarded)
            {
                _sdkLocalStorage.reYunRewardedAds++;
                var rewardedAds = _sdkLocalStorage.reYunRewardedAds;
                var report = false;
                if (rewardedAds >= registerNum && _sdkLocalStorage.reYunRegisterState < 1)
                {
                    _reYunSdk?.register(_deviceId);
                    _sdkLocalStorage.reYunRegisterState = 1;
                    report = true;
                }
                Debug.Log($"[ReYun] Register rewardAds:{rewardedAds}, report:{report}");
            }
        }
    }
    
    public void OpenAppleStoreLink()
    {
    }
}
