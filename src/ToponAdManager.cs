/*
 * Wraps the AnyThink ad SDK for rewarded video, interstitial, native and banner ads, and reports
 * each ad's life cycle to the game through the injected event dispatcher. After injection,
 * Initialize reads the keys and placement ids from the environment and schedules DelayInit. On
 * Android or iOS, DelayInit starts the SDK, passes consent data and preloads three ad types one
 * after another. Each show call stores an AdContext for its ad type in a shared map, replacing any
 * older one. The nested listener classes turn SDK callbacks into calls to OnAdShown, OnAdReward,
 * OnAdClicked and OnAdClosed, which look up that context and dispatch an AdsEvent. Rewarded video
 * adds a cooldown gate and grants its reward only when the video closes, based on counts gathered
 * during playback.
 */
using System;
using System.Collections.Generic;
using AnyThinkAds.Api;
using AnyThinkAds.Demo;
using AnyThinkAds.ThirdParty.MiniJSON;
using DG.Tweening;
using Zalrevik;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

/// <summary>
/// The nested listener classes below hold a reference to this manager and call its private members
/// directly, so all ad state is kept in this one object.
/// </summary>
public class ToponAdManager : AdsServiceLike
{
    #region Toponad Ids
        // 替换成后台应用生成的appid和appKey
    string mPlacementId_rewardVideo_all = "YOUR_REWARDED_VIDEO_PLACEMENT_ID";
    string mPlacementId_interstitial_all = "YOUR_INTERSTITIAL_PLACEMENT_ID";

    string mPlacementId_interstitial_image = "YOUR_INTERSTITIAL_IMAGE_PLACEMENT_ID";

    string mPlacementId_native_all = "YOUR_NATIVE_PLACEMENT_ID";
    string mPlacementId_banner_all = "YOUR_BANNER_PLACEMENT_ID";

    /// <summary>
    /// These starting values are overwritten in Initialize with values read from the environment,
    /// so the SDK only sees the environment values.
    /// </summary>
    string _anyThinkAdsAppId = "YOUR_ANYTHINK_APP_ID";
    string _anyThinkAdsAppKey = "YOUR_ANYTHINK_APP_KEY";
    #endregion

    /// <summary>
    /// Time.time of the last rewarded load request. ReloadRewardedIfNecessary compares it with the
    /// 30-second window below. Example: a load at 100 s followed by a failed show at 120 s issues
    /// no new request, while the same failed show at 131 s reloads.
    /// </summary>
    private float _loadRewardVideoTime = 0;
    private float _checkReloadRewardVideoTime = 30.0f;

    /// <summary>
    /// Each listener is created on the first load of its ad type and registered with the SDK once.
    /// The rewarded and interstitial listeners also hold the playing flags that IsVideoAdPlaying
    /// reads.
    /// </summary>
    private RewardedVideoListener _rewardedVideoListener;
    private NativeAdListener _nativeAdListener;
    private InterstitialAdListener _interstitialAdListener;
    private BannerCallback _bannerCallback;

    /// <summary>
    /// Holds one context per ad type. A new show of the same type replaces the entry, which resets
    /// its click, reward and close counters.
    /// </summary>
    private readonly IDictionary<AdsShowType, AdContext> _adContextMap = new Dictionary<AdsShowType, AdContext>();

    /// <summary>
    /// Set when a show is requested but the interstitial must first be loaded. onInterstitialAdLoad
    /// shows the ad when this is set and clears it on every load.
    /// </summary>
    private bool _isShowInterstitial = false; //是否展示插屏
    /// <summary>
    /// The interstitial placement most recently chosen for loading or showing. It stays empty until
    /// LoadInterstitialAd first runs, so IsInterstitialReady checks an empty id before then.
    /// </summary>
    private string _curInterstitial = "";

    /// <summary>
    /// Filled by the IoC container before the [PostConstruct] method runs; Initialize and every
    /// dispatch depend on these two properties.
    /// </summary>
    [Inject(ContextKeys.CONTEXT_DISPATCHER)] public IEventDispatcher contextDispatcher { get; set; }
    [Inject] public IEnvironment environment { get; set; }

    /// <summary>
    /// Invoked whenever a rewarded or interstitial show gets past the cooldown check, before it is
    /// known whether an ad is ready.
    /// </summary>
    private Action _onVideoStartShow;

    public event Action OnVideoStartShow
    {
        add => _onVideoStartShow += value;
        remove => _onVideoStartShow -= value;
    }

    private void CallStartShowCallback()
    {
        _onVideoStartShow?.Invoke();
    }

    /// <summary>
    /// Time.time before which ShowRewarded refuses to start. It is set to the current time plus
    /// tinyfarmVideoCdTime only after a reward is granted. Example: a reward at 200 s with a 5 s
    /// cooldown makes it 205.
    /// </summary>
    private float tinyfarmVideoReadyTime = 0;

    /// <summary>
    /// When false, ShowRewarded skips the cooldown comparison entirely.
    /// </summary>
    private bool tinyfarmVideoCdEnabled = true;
    private float tinyfarmVideoCdTime = 5.0f; //视频间隔cd

    //视频奖励的最短时间，小于该时间，不得奖励
    private float recievedRewardMinTime = 20;

    /// <summary>
    /// ShowRewarded dispatches the first and third names with tinyfarmVideoReadyTime - Time.time as
    /// the payload. For the cooldown case, that value is the positive number of seconds still to
    /// wait.
    /// </summary>
    public const string TopOnRewardVideoCDNotReady = "TopOnRewardVideoCDNotReady";
    public const string TopOnRewardVideoClose = "TopOnRewardVideoCdStartCheck";
    public const string TopOnRewardVideoLoadNotReady = "TopOnRewardVideoLoadNotReady";

    /// <summary>
    /// Receives false when a rewarded or interstitial show starts. It receives true on every close
    /// and at once when a rewarded video is not ready.
    /// </summary>
    private Action<bool> _onVideoStartShowToMainGame;

    public event Action<bool> OnVideoStartShowToMainGame
    {
        add => _onVideoStartShowToMainGame += value;
        remove => _onVideoStartShowToMainGame -= value;
    }

    private void CallStartShowCallbackToMainGame(bool state)
    {
        _onVideoStartShowToMainGame?.Invoke(state);
    }

    /// <summary>
    /// Controls whether a finished native load is rendered. Only START_LOAD, set by ShowNativeAd
    /// when no ad was ready, makes OnNativeAdLoaded render.
    /// </summary>
    private NativeAdUserState _nativeUserState = NativeAdUserState.CLOSE;

    /// <summary>
    /// Runs after injection, because it reads from environment. It schedules DelayInit through
    /// AsyncTaskUtils.Invoke with a delay argument of 3.
    /// </summary>
    [PostConstruct]
    public void Initialize()
    {
        // 替换成后台应用生成的appid和appKey
        _anyThinkAdsAppId = environment["social.top-on.app-id"];
        _anyThinkAdsAppKey = environment["social.top-on.app-key"];

        // 替换成后台激励视频生成的广告位id
        mPlacementId_rewardVideo_all = environment["social.top-on.rewardVideo-all"];
        mPlacementId_interstitial_all = environment["social.top-on.interstitial-all"];
        mPlacementId_interstitial_image = environment["social.top-on.interstitial-image"];
        mPlacementId_native_all = environment["social.top-on.native-all"];
        mPlacementId_banner_all = environment["social.top-on.banner-all"];

        AsyncTaskUtils.Invoke(DelayInit, 3);
    }

    /// <summary>
    /// The order matters: plugins, then SDK init, then consent data, then the loads. The three
    /// loads are scheduled with delay arguments 1, 3 and 5, so the requests go out one after
    /// another. On other platforms nothing is initialized or loaded.
    /// </summary>
    private void DelayInit()
    {
        if (IsRealPhonePlatform())
        {
            ATManager.loadToolsPlugins();
            InitSDK();
            ShowGDPRAuth();

            AsyncTaskUtils.Invoke(LoadRewardedVideo, 1);
            AsyncTaskUtils.Invoke(LoadInterstitialAd, 3);
            AsyncTaskUtils.Invoke(LoadNativeAd, 5);
        }
    }

    /// <summary>
    /// Channel, custom map and debug logging are set before initSDK is called. The log records only
    /// whether the app key is set, not the key itself. The result of init is only logged by
    /// SdkInitListener.
    /// </summary>
    private void InitSDK()
    {
        if (IsRealPhonePlatform())
        {
            Debug.Log("[Ad] Developer Version of the runtime: " + Application.unityVersion);
            Debug.Log("[Ad] Developer init sdk");
            Debug.Log("[Ad] Developer Screen size : {" + Screen.width +  ", " + Screen.height + "}" );

            ATSDKAPI.setChannel("unity3d_test_channel");
            ATSDKAPI.initCustomMap(new Dictionary<string, string>() {
                {"unity3d_data", "test_data"},
            });
            ATSDKAPI.setLogDebug(true);

            Debug.Log("[Ad] _anyThinkAdsAppId：" + _anyThinkAdsAppId);
            Debug.Log("[Ad] _anyThinkAdsAppKey set：" + !string.IsNullOrEmpty(_anyThinkAdsAppKey));

            ATSDKAPI.initSDK(_anyThinkAdsAppId, _anyThinkAdsAppKey, new SdkInitListener());
        }
    }

    private void ShowGDPRAuth()
    {
        Debug.Log("[Ad] Developer showGDPRAuth");
        if (IsRealPhonePlatform())
        {
            AddNetworkGDPR();
        }
    }

    /// <summary>
    /// Passes consent data to the SDK for each numeric network id. A fresh dictionary is built
    /// before each call, so keys meant for one id are never sent with another.
    /// </summary>
    private void AddNetworkGDPR()
    {
        Debug.Log("[Ad] Developer addNetworkGDPR");
        Dictionary<string, System.Object> gdprInfo = new Dictionary<string, System.Object>();
        gdprInfo.Add("ConsentStaus", "true");
        ATSDKAPI.addNetworkGDPRInfo(2, gdprInfo);

        gdprInfo = new Dictionary<string, System.Object>();
        gdprInfo.Add("GDPRAvailable", "true");
        gdprInfo.Add("GDPRScope", "1");
        ATSDKAPI.addNetworkGDPRInfo(3, gdprInfo);

        gdprInfo = new Dictionary<string, System.Object>();
        gdprInfo.Add("ConsentString", "");
        gdprInfo.Add("GDPRScope", "true");
        ATSDKAPI.addNetworkGDPRInfo(4, gdprInfo);

        gdprInfo = new Dictionary<string, System.Object>();
        gdprInfo.Add("HasUserConstent", "true");
        ATSDKAPI.addNetworkGDPRInfo(5, gdprInfo);

        gdprInfo = new Dictionary<string, System.Object>();
        gdprInfo.Add("GDPRAvailable", "1");
        ATSDKAPI.addNetworkGDPRInfo(6, gdprInfo);

        gdprInfo = new Dictionary<string, System.Object>();
        gdprInfo.Add("Consent", "true");
        ATSDKAPI.addNetworkGDPRInfo(7, gdprInfo);

        gdprInfo = new Dictionary<string, System.Object>();
        gdprInfo.Add("restrictData", "true");
        ATSDKAPI.addNetworkGDPRInfo(9, gdprInfo);

        gdprInfo = new Dictionary<string, System.Object>();
        gdprInfo.Add("userConsent", "1");
        gdprInfo.Add("subjectGDPR", "true");
        ATSDKAPI.addNetworkGDPRInfo(10, gdprInfo);

        gdprInfo = new Dictionary<string, System.Object>();
        gdprInfo.Add("Consent", "true");
        ATSDKAPI.addNetworkGDPRInfo(11, gdprInfo);

        gdprInfo = new Dictionary<string, System.Object>();
        gdprInfo.Add("GDPRConsent", "true");
        ATSDKAPI.addNetworkGDPRInfo(12, gdprInfo);

        gdprInfo = new Dictionary<string, System.Object>();
        gdprInfo.Add("Consent", "true");
        ATSDKAPI.addNetworkGDPRInfo(13, gdprInfo);

        gdprInfo = new Dictionary<string, System.Object>();
        gdprInfo.Add("GDPRConstentString", "1");
        gdprInfo.Add("GDPRRequired", "true");
        ATSDKAPI.addNetworkGDPRInfo(14, gdprInfo);
    }

    /// <summary>
    /// Returns false until the listeners exist, since both checks default to false when the
    /// listener is null.
    /// </summary>
    public bool IsVideoAdPlaying()
    {
        return IsRewardedPlaying() || IsInterstitialAdPlaying();
    }

    private bool IsRealPhonePlatform()
    {
        return (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer);
    }

    private bool IsRewardedPlaying()
    {
        return _rewardedVideoListener?.isPlaying ?? false;
    }
        
    #region RewardVideoAd

    /// <summary>
    /// The first call creates the listener, registers it and attaches the per-network settings.
    /// Every call then requests a load, records the request time and dispatches a Load event with
    /// no source. The close callback also calls this to preload the next video.
    /// </summary>
    private void LoadRewardedVideo()
    {
        if (_rewardedVideoListener == null)
        {
            _rewardedVideoListener = new RewardedVideoListener(this);
            Debug.Log("[TopOnAd.RV] Developer init video....unitId:" + mPlacementId_rewardVideo_all);
            ATRewardedVideo.Instance.setListener(_rewardedVideoListener);
            ATRewardedVideo.Instance.addsetting(mPlacementId_rewardVideo_all, GetRewardedSetting());
        }
        Dictionary<string, string> extra = new Dictionary<string, string>();
        extra.Add("age", "22");
        extra.Add("sex", "lady");
        extra.Add("rv", "1");
        Debug.LogFormat("[TopOnAd] LoadRewardedVideo.");
        ATRewardedVideo.Instance.loadVideoAd(mPlacementId_rewardVideo_all, extra);
        _loadRewardVideoTime = Time.time;
        contextDispatcher.Dispatch(
            FarmEventType.AdsCommonEvent,
            new AdsEvent(null, AdsShowType.RewardedVideo, AdsActionType.Load, null)
        );
    }

    /// <summary>
    /// Keys are numeric ids turned into strings (2 + "" gives "2"), and each value is a dictionary
    /// serialized to JSON. Most maps are empty and serialize to "{}"; only keys 13 to 15 carry
    /// options.
    /// </summary>
    private Dictionary<string, System.Object> GetRewardedSetting()
    {
        Dictionary<string, System.Object> mapSetting = new Dictionary<string, System.Object>();
        Dictionary<string, System.Object> gdtMap = new Dictionary<string, System.Object>();
        mapSetting.Add(2 + "", Json.Serialize(gdtMap));

        Dictionary<string, System.Object> baiduMap = new Dictionary<string, System.Object>();
        mapSetting.Add(6 + "", Json.Serialize(baiduMap));
        Dictionary<string, System.Object> KsMap = new Dictionary<string, System.Object>();
        mapSetting.Add(5 + "", Json.Serialize(KsMap));
        Dictionary<string, System.Object> vungleMap = new Dictionary<string, System.Object>();
        mapSetting.Add(4 + "", Json.Serialize(vungleMap));
        Dictionary<string, System.Object> unityMap = new Dictionary<string, System.Object>();
        mapSetting.Add(3 + "", Json.Serialize(unityMap));
        Dictionary<string, System.Object> applovinMap = new Dictionary<string, System.Object>();
        mapSetting.Add(7 + "", Json.Serialize(applovinMap));
        Dictionary<string, System.Object> ttMap = new Dictionary<string, System.Object>();
        mapSetting.Add(9 + "", Json.Serialize(ttMap));
        Dictionary<string, System.Object> mytargetMap = new Dictionary<string, System.Object>();
        mapSetting.Add(10 + "", Json.Serialize(mytargetMap));
        Dictionary<string, System.Object> facebookMap = new Dictionary<string, System.Object>();
        mapSetting.Add(11 + "", Json.Serialize(facebookMap));
        Dictionary<string, System.Object> ironsourceMap = new Dictionary<string, System.Object>();
        mapSetting.Add(12 + "", Json.Serialize(ironsourceMap));

        //add paramsAd
        Dictionary<string, System.Object> paramsAdMap = new Dictionary<string, System.Object>();
        paramsAdMap.Add("orientation", 1);
        paramsAdMap.Add("isSoundEnable", true);
        paramsAdMap.Add("isBackButtonImmediatelyEnable", false);
        mapSetting.Add(13 + "", Json.Serialize(paramsAdMap));

        Dictionary<string, System.Object> paramsAdMap_mintegral = new Dictionary<string, System.Object>();
        //自动弹出结果上报
        paramsAdMap_mintegral.Add("enableConfirmationDialog", false);
        paramsAdMap_mintegral.Add("enableResultsDialog", false);
        mapSetting.Add(14 + "", Json.Serialize(paramsAdMap_mintegral));

        Dictionary<string, System.Object> paramsAdMap_Ks = new Dictionary<string, System.Object>();
        paramsAdMap_Ks.Add("requirePermission", true);
        paramsAdMap_Ks.Add("orientation", 1);
        paramsAdMap_Ks.Add("supportDeepLink", true);
        paramsAdMap_Ks.Add("rewardName", "金币");
        paramsAdMap_Ks.Add("rewardCount", 1);
        mapSetting.Add(15 + "", Json.Serialize(paramsAdMap_Ks));

        return mapSetting;
    }

    /// <summary>
    /// Does nothing while a video is ready. Otherwise it reloads only if more than
    /// _checkReloadRewardVideoTime seconds have passed since the last load request, so repeated
    /// taps cannot flood the SDK with loads.
    /// </summary>
    private void ReloadRewardedIfNecessary()
    {
        if (IsVideoReady())
        {
            return;
        }

        if (Time.time - _loadRewardVideoTime > _checkReloadRewardVideoTime)
        {
            LoadRewardedVideo();
        }
    }

    /// <summary>
    /// Path: cooldown gate, register the context, fire the start callbacks, then either show,
    /// report not-ready, or grant at once. On platforms other than Android and iOS, onSuccess runs
    /// immediately through OnAdReward. On a phone, the reward waits for
    /// onRewardedVideoAdPlayClosed.
    /// </summary>
    public void ShowRewarded(object adsEventSource, VoidCallback onSuccess)
    {
        Debug.Log("测试————————————————————————————激励播放");
        if (tinyfarmVideoCdEnabled)
        {
            // Example: ready time 205 and Time.time 202 give 3. The CD event carries 3 and the
            // method returns before any context is stored or any start callback fires.
            var remainingTime = tinyfarmVideoReadyTime - Time.time;
            //检查冷却
            Debug.Log($"测试 [tinyfarmVideoReadyTime] check tinyfarmVideoReadyTime:{tinyfarmVideoReadyTime}, Time.time:{Time.time}, remainingTime:{remainingTime}");
            if (remainingTime > 0)
            {
                contextDispatcher.Dispatch(TopOnRewardVideoCDNotReady, tinyfarmVideoReadyTime - Time.time);
                return;
            }
        }
        
        // The context is registered and the start callbacks fire before readiness is checked; a
        // video that is not ready tells the main game at once that playback has ended.
        AddAdContext(adsEventSource, AdsShowType.RewardedVideo, onSuccess);

        CallStartShowCallback();
        CallStartShowCallbackToMainGame(false);
        
        if (IsRealPhonePlatform())
        {
        
            //检查是否LoadAd
            if (!IsVideoReady())
            {
                // When no video is ready, this may start a reload, then signals true to the main
                // game so it does not wait for an ad that will never play.
                ReloadRewardedIfNecessary();
                CallStartShowCallbackToMainGame(true);
                contextDispatcher.Dispatch(TopOnRewardVideoLoadNotReady, tinyfarmVideoReadyTime - Time.time);
                return;
            }
            
            Debug.Log("[TopOnAd.RV] Developer show video....");
            // The outcome comes back only through RewardedVideoListener callbacks; this call
            // returns nothing.
            ATRewardedVideo.Instance.showAd(mPlacementId_rewardVideo_all);
        }
        else
        {
            OnAdReward(AdsShowType.RewardedVideo);
        }
    }

    public bool IsRewardedReady() //随时通过代码检测当前Placement下的广告是否已经准备就绪(不受每个placement内MyOffer开关影响)： 通过 hasAdReady 方法随时检测当前Placement下的广告是否已经准备就绪，如果返回 false，您需要调用您需要调用 ATRewardedVideo.Instance.loadVideoAd 方法重新拉广告。
    {
        return IsVideoReady();
    }

    /// <summary>
    /// Queries the SDK on every call rather than caching, so the answer reflects loads that
    /// finished in the background.
    /// </summary>
    public bool IsVideoReady()
    {
        var isReady = ATRewardedVideo.Instance.hasAdReady(mPlacementId_rewardVideo_all);
        Debug.LogFormat("[TopOnAd.RV] IsVideoReady ....{0}", isReady);
        return isReady;
    }

    #endregion
    #region InterstitialAd

    /// <summary>
    /// Checks the placement stored in _curInterstitial, not a fixed id.
    /// </summary>
    public bool IsInterstitialReady()
    {
        return ATInterstitialAd.Instance.hasInterstitialAdReady(_curInterstitial);
    }
    private bool IsInterstitialAdPlaying()
    {
        return _interstitialAdListener?.isPlaying ?? false;
    }

    /// <summary>
    /// Records the default placement as current before loading, so a later ShowInterstitialAd for
    /// that placement takes the check-ready branch instead of reloading.
    /// </summary>
    private void LoadInterstitialAd()
    {
        _curInterstitial = mPlacementId_interstitial_all;
        LoadInterstitialAd(mPlacementId_interstitial_all);
    }

    /// <summary>
    /// Does not change _curInterstitial. It is also called by the close callback with the closed
    /// unit id, which preloads the next interstitial for that unit.
    /// </summary>
    private void LoadInterstitialAd(string placementId)
    {
        if (_interstitialAdListener == null)
        {
            _interstitialAdListener = new InterstitialAdListener(this);
            ATInterstitialAd.Instance.setListener(_interstitialAdListener);
        }
        Dictionary<string, string> extra = new Dictionary<string, string>();
        extra.Add("age", "22");
        extra.Add("sex", "lady");
        extra.Add("interstitial", "3");
        Debug.LogFormat("[TopOnAd.IA] loadInterstitialAd.");
        ATInterstitialAd.Instance.loadInterstitialAd(placementId, extra);
        
        contextDispatcher.Dispatch(FarmEventType.AdsCommonEvent,
            new AdsEvent(null, AdsShowType.InterstitialAd, AdsActionType.Load, null)
        );
    }

    /// <summary>
    /// Unlike ShowRewarded, this has no cooldown gate. If the chosen placement differs from the
    /// current one, or is not ready, it loads the ad with _isShowInterstitial set, and
    /// onInterstitialAdLoad then shows it. Otherwise it shows the ad right away.
    /// </summary>
    public void ShowInterstitialAd(object adsEventSource, VoidCallback onSuccess) //0接入前：随时通过代码检测当前Placement下的广告是否已经准备就绪： 通过调用 hasAdReady 方法随时检测当前Placement下的广告是否已经准备就绪，如果返回 false，可以调用 ATInterstitialAd.Instance.loadInterstitialAd 方法重新拉广告。
    {
        var isImageType = false;
        Debug.Log("[TopOnAd.Interstitial] 测试————————————————————————————插屏播放");
        AddAdContext(adsEventSource, AdsShowType.InterstitialAd, onSuccess);

        CallStartShowCallback();
        CallStartShowCallbackToMainGame(false);

        if (IsRealPhonePlatform())
        {
            Debug.LogFormat("[TopOnAd.IA] showInterstitialAd.");

            // Cleared first so that only the branches below that must wait for a load mark a show
            // as pending.
            _isShowInterstitial = false;
            var finPlacementId = "";
            if (isImageType)
            {
                finPlacementId = mPlacementId_interstitial_image;
            }
            else
            {
                finPlacementId = mPlacementId_interstitial_all;
            }

            if (_curInterstitial != finPlacementId)
            {
                _curInterstitial = finPlacementId;
                _isShowInterstitial = true;
                LoadInterstitialAd(_curInterstitial);
            }
            else
            {
                if (ATInterstitialAd.Instance.hasInterstitialAdReady(_curInterstitial))
                {
                    ATInterstitialAd.Instance.showInterstitialAd(_curInterstitial);
                }
                else
                {
                    _isShowInterstitial = true;
                    LoadInterstitialAd(_curInterstitial);
                }
            }
        }
        else
        {
            // Off-device, the interstitial counts as completed at once, so onSuccess runs without
            // any SDK call.
            OnAdReward(AdsShowType.InterstitialAd);
        }
    }

    #endregion
    #region Native

    /// <summary>
    /// Called at startup, from ShowNativeAd when nothing is ready, and by the listener after an
    /// impression or a video start, which keeps a next ad loading.
    /// </summary>
    private void LoadNativeAd()
    {
        Debug.Log("[TopOnAd.Native] Developer load native, unit id = " + mPlacementId_native_all);
        if (_nativeAdListener == null)
        {
            _nativeAdListener = new NativeAdListener(this);
            ATNativeAd.Instance.setListener(_nativeAdListener);
        }
        Dictionary<string, string> localMap = new Dictionary<string, string>();
        localMap.Add("gdtadtype", "3");
        localMap.Add("gdtad_width", "-1");
        localMap.Add("gdtad_height", "-1");
        localMap.Add("tt_image_wdith", "690");
        localMap.Add("tt_image_height", "388");

        Dictionary<string, System.Object> extra = new Dictionary<string, System.Object>();
        extra.Add("age", "22");
        extra.Add("sex", "lady");
        extra.Add("native", "0");
        ATNativeAd.Instance.loadNativeAd(mPlacementId_native_all,extra);
    }

    /// <summary>
    /// Renders only when the user asked for a native ad that was not ready. Loads started after an
    /// impression find the state SHOWN and are not rendered. The rect comes from the context stored
    /// by ShowNativeAd before the load began.
    /// </summary>
    private void OnNativeAdLoaded()
    {
        if (_nativeUserState == NativeAdUserState.START_LOAD)
        {
            AdContext context = GetAdContext(AdsShowType.NativeAd);
            if (ATNativeAd.Instance.hasAdReady(mPlacementId_native_all))
            {
                Debug.Log("[TopOnAd.Native] Developer renderAdToScene--->");
                ShowATNativeAdView(context.nativeAdRect);
            }

        }
    }
    /// <summary>
    /// The rect is saved in the context so that a deferred render in OnNativeAdLoaded uses the same
    /// position and size.
    /// </summary>
    public void ShowNativeAd(object adsEventSource, Rect nativeAdRect)
    {
        Debug.Log("[TopOnAd.Native] ShowNativeAd ");
        
        var context = AddAdContext(adsEventSource, AdsShowType.NativeAd);
        context.nativeAdRect = nativeAdRect;

        if (IsRealPhonePlatform())
        {
            if (ATNativeAd.Instance.hasAdReady(mPlacementId_native_all))
            {
                Debug.Log("[TopOnAd.Native] Developer renderAdToScene--->");
                ShowATNativeAdView(nativeAdRect);
            }
            else
            {
                _nativeUserState = NativeAdUserState.START_LOAD;
                LoadNativeAd();
            }
        }
    }

    /// <summary>
    /// State becomes SHOWN first, so loads started by later impressions do not render again. Child
    /// positions are relative to the rect size. Example: for 1000 x 800, the button sits at x
    /// (1000-450)/2 = 275 and y 800-245 = 555, and the description at y 445. Android and iOS differ
    /// only in the final flag and the main image background color.
    /// </summary>
    private void ShowATNativeAdView(Rect nativeAdRect)
    {
        _nativeUserState = NativeAdUserState.SHOWN;
        Debug.Log("[Ad.NAD] Developer show native....");
        ATNativeConfig nativeConfig = new ATNativeConfig();
        String parentBgColor = "#00000000";
        String titleColor = "#ffffff";

        int nativeAdPosX = (int)nativeAdRect.x;
        int nativeAdPosY = (int)nativeAdRect.y;

        int nativeAdWidth = (int)nativeAdRect.width;
        int nativeAdHeight = (int)nativeAdRect.height;
        if (Application.platform == RuntimePlatform.Android)
        {
            nativeConfig.parentProperty = new ATNativeItemProperty(nativeAdPosX, nativeAdPosY, nativeAdWidth, nativeAdHeight, parentBgColor, titleColor, 17, false);
            nativeConfig.adLogoProperty = new ATNativeItemProperty(0, 0, 0, 0, parentBgColor, titleColor, 17, false);
            nativeConfig.appIconProperty = new ATNativeItemProperty(0, 0, 0, 0, parentBgColor, titleColor, 17, false);
            int ctaBtnWidth = 450;
            nativeConfig.ctaButtonProperty = new ATNativeItemProperty((nativeAdWidth - ctaBtnWidth) / 2, nativeAdHeight - 245, ctaBtnWidth, 100, "#E5A63D", "#ffffff", 17, false);
            nativeConfig.descProperty = new ATNativeItemProperty(0, nativeAdHeight - 355, nativeAdWidth, 50, parentBgColor, "#777777", 12, false);
            nativeConfig.mainImageProperty = new ATNativeItemProperty(0, 0, nativeAdWidth, nativeAdHeight, "#000000", "#000000", 12, false);
            nativeConfig.titleProperty = new ATNativeItemProperty(0, 0, nativeAdWidth, 50, parentBgColor, "#777777", 12, false);
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            nativeConfig.parentProperty = new ATNativeItemProperty(nativeAdPosX, nativeAdPosY, nativeAdWidth, nativeAdHeight, parentBgColor, titleColor, 17, true);
            nativeConfig.adLogoProperty = new ATNativeItemProperty(0, 0, 0, 0, parentBgColor, titleColor, 17, true);
            nativeConfig.appIconProperty = new ATNativeItemProperty(0, 0, 0, 0, parentBgColor, titleColor, 17, true);
            int ctaBtnWidth = 450;
            nativeConfig.ctaButtonProperty = new ATNativeItemProperty((nativeAdWidth - ctaBtnWidth) / 2, nativeAdHeight - 245, ctaBtnWidth, 100, "#E5A63D", "#ffffff", 17, true);
            nativeConfig.descProperty = new ATNativeItemProperty(0, nativeAdHeight - 355, nativeAdWidth, 50, parentBgColor, "#777777", 12, true);
            nativeConfig.mainImageProperty = new ATNativeItemProperty(0, 0, nativeAdWidth, nativeAdHeight, "#ffffff", "#000000", 12, true);
            nativeConfig.titleProperty = new ATNativeItemProperty(0, 0, nativeAdWidth, 50, parentBgColor, "#777777", 12, true);
        }
        ATNativeAdView nativeAdView = new ATNativeAdView(nativeConfig);
        // Kept in a static so that CleanNativeAdView can pass the same view back to the SDK when
        // closing.
        ATManager.anyThinkNativeAdView = nativeAdView;
        ATNativeAd.Instance.renderAdToScene(mPlacementId_native_all, nativeAdView);
    }

    /// <summary>
    /// Resetting to CLOSE stops any load still in flight from rendering when it completes.
    /// </summary>
    public void CloseNativeAd()
    {
        _nativeUserState = NativeAdUserState.CLOSE;
        CleanNativeAdView();
    }

    private void CleanNativeAdView()
    {
        Debug.Log("[TopOnAd.Native] 测试————————————————————————————源生关闭");

        if (IsRealPhonePlatform())
        {
            Debug.Log("[TopOnAd.NAD] CleanNativeAdView.");
            ATNativeAd.Instance.cleanAdView(mPlacementId_native_all, ATManager.anyThinkNativeAdView);
        }
    }

    public bool IsNativeAdReady()
    {
        var isReady = ATNativeAd.Instance.hasAdReady(mPlacementId_native_all);
        Debug.LogFormat("[TopOnAd.NAD] IsNativeAdReady:{0}", isReady);
        return isReady;
    }

    #endregion

    #region Banner

    /// <summary>
    /// Clears any current banner before loading a new one. Width is the screen width minus 100 up
    /// to a 1080-pixel screen, and 1080 beyond that; height keeps a 640:100 ratio with integer
    /// division. Example: a 1080 screen gives 980 x 153, and a 1440 screen gives 1080 x 168.
    /// </summary>
    public void LoadBannerAd()
    {
        RemoveBannerAd();
        if (_bannerCallback == null)
        {
            _bannerCallback = new BannerCallback(this);
            ATBannerAd.Instance.setListener(_bannerCallback);
        }
        Dictionary<string, System.Object> paramatersDic = new Dictionary<string, System.Object>();
        paramatersDic.Add("age", "22");
        paramatersDic.Add("sex", "lady");
        paramatersDic.Add("banner", "2");
        var bannerAdWidth = 640;
        if (Screen.width <= 1080)
        {
            bannerAdWidth = Screen.width - 100;
        }
        else
        {
            bannerAdWidth = 1080;
        }
        var bannerAdHeight = bannerAdWidth * 100 / 640;
        //自定义三方广告大小
        ATSize atSize = new ATSize(bannerAdWidth, bannerAdHeight, true);
        paramatersDic.Add(ATBannerAdLoadingExtra.kATBannerAdLoadingExtraBannerAdSizeStruct, atSize);
        ATBannerAd.Instance.loadBannerAd(mPlacementId_banner_all, paramatersDic);
    }
    /// <summary>
    /// Called by BannerCallback.onAdLoad, so each loaded banner is shown at once with the rect from
    /// AdsUtils.
    /// </summary>
    public void ShowBannerAd()
    {
        var bannerAdRect = AdsUtils.GetBannerAdRect();
        ShowBannerAd(bannerAdRect);
    }
    /// <summary>
    /// On iPhone, the passed rect is replaced by a fixed 750 x 113 box centered at the bottom.
    /// Example: a 1125 x 2436 screen gives x 187 and y 2323. On any other platform, the method
    /// returns without showing.
    /// </summary>
    public void ShowBannerAd(Rect bannerAdRect)
    {
        var atRect = new ATRect((int)(bannerAdRect.x), (int)(bannerAdRect.y), (int)(bannerAdRect.width),(int)(bannerAdRect.height), true);
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            atRect = new ATRect((Screen.width - 750) / 2, Screen.height - 113, 750, 113, true);
        }
        else
        {
            return;
        }
        ATBannerAd.Instance.showBannerAd(mPlacementId_banner_all, atRect);
    }
    public void RemoveBannerAd()
    {
        ATBannerAd.Instance.cleanBannerAd(mPlacementId_banner_all);
    }

    public void HideBannerAd()
    {
        Debug.Log("测试————————————————————————————banner关闭");
        if (IsRealPhonePlatform())
        {
            ATBannerAd.Instance.hideBannerAd(mPlacementId_banner_all);
        }
    }

    /// <summary>
    /// Calls the SDK overload that takes only the placement id, with no rect, and only on Android
    /// or iOS.
    /// </summary>
    public void showBannerAd()
    {
        Debug.Log("测试————————————————————————————banner播放");
        if (IsRealPhonePlatform())
        {
            ATBannerAd.Instance.showBannerAd(mPlacementId_banner_all);
        }
    }

    #endregion

    /// <summary>
    /// The lambda wraps onSuccess, so Callback is never null and a null onSuccess does nothing when
    /// invoked. Writing by key replaces any earlier context of the same type.
    /// </summary>
    private AdContext AddAdContext(object adsEventSource, AdsShowType showType, VoidCallback onSuccess = null)
    {
        var context = new AdContext(adsEventSource, showType, () =>
        {
            onSuccess?.Invoke();
        });
        _adContextMap[showType] = context;

        return context;
    }

    /// <summary>
    /// Returns null for an ad type that has never been shown. Nothing here registers a BannerAd
    /// context, so banner events find null.
    /// </summary>
    private AdContext GetAdContext(AdsShowType showType)
    {
        return _adContextMap.ContainsKey(showType) ? _adContextMap[showType] : null;
    }

    /// <summary>
    /// Dispatches Shown only when a context exists and has a non-null source. The log line runs
    /// either way.
    /// </summary>
    private void OnAdShown(AdsShowType showType, ATCallbackInfo callbackInfo = null)
    {
        Debug.Log($"[TopOnAd] OnAdShown {showType} -- {callbackInfo?.getOriginJSONString()}");

        var context = GetAdContext(showType);
        if (context != null && context.AdsEventSource != null)
        {
            contextDispatcher.Dispatch(FarmEventType.AdsCommonEvent,
                new AdsEvent(context.AdsEventSource, context.ShowType, AdsActionType.Shown, callbackInfo)
            );
        }
    }

    /// <summary>
    /// Only the first call per context runs the callback and dispatches Rewarded; the counter still
    /// increments on each call. Example: a second close callback for the same show finds
    /// RewardTimes 1 and grants nothing.
    /// </summary>
    private void OnAdReward(AdsShowType showType, ATCallbackInfo callbackInfo = null)
    {
        AdContext context = GetAdContext(showType);
        if (context != null)
        {
            if (context.RewardTimes == 0)
            {
                Debug.Log("[TopOnAd] OnAdReward 0 " + showType);
                context.Callback?.Invoke();

                contextDispatcher.Dispatch(FarmEventType.AdsCommonEvent,
                    new AdsEvent(context.AdsEventSource, context.ShowType, AdsActionType.Rewarded, callbackInfo)
                );
                Debug.Log("[TopOnAd] OnAdReward 1 " + showType);
            }

            context.RewardTimes++;
        }
    }

    /// <summary>
    /// Repeated clicks on one shown ad produce a single Clicked event, because ClickTimes is per
    /// context.
    /// </summary>
    private void OnAdClicked(AdsShowType showType, ATCallbackInfo callbackInfo)
    {
        AdContext context = GetAdContext(showType);
        if (context != null)
        {
            if (context.ClickTimes == 0)
            {
                contextDispatcher.Dispatch(FarmEventType.AdsCommonEvent,
                    new AdsEvent(context.AdsEventSource, context.ShowType, AdsActionType.Clicked, callbackInfo)
                );
            }

            context.ClickTimes++;
        }
    }

    /// <summary>
    /// Closed is dispatched once per context, but the main game receives true on every close,
    /// including repeats.
    /// </summary>
    private void OnAdClosed(AdsShowType showType)
    {
        AdContext context = GetAdContext(showType);
        if (context != null)
        {
            if (context.CloseTimes == 0)
            {
                contextDispatcher.Dispatch(FarmEventType.AdsCommonEvent,
                    new AdsEvent(context.AdsEventSource, context.ShowType, AdsActionType.Closed, null)
                );
            }

            CallStartShowCallbackToMainGame(true);
            context.CloseTimes++;
        }
    }

    /// <summary>
    /// Only logs the outcome; no code here waits for or checks SDK initialization before loading.
    /// </summary>
    private class SdkInitListener : ATSDKInitListener
    {
        public void initSuccess()
        {
            Debug.Log("[TopOnAd.InitListener] Developer callback SDK initSuccess");
        }
        public void initFail(string msg)
        {
            Debug.Log("[TopOnAd.InitListener] Developer callback SDK initFail:" + msg);
        }
    }

    /// <summary>
    /// Tracks the playing flag from show, video start, close and failed-to-show callbacks.
    /// </summary>
    private class InterstitialAdListener : ATInterstitialAdListener
    {
        private readonly ToponAdManager _adManager;
        private bool _playing = false;

        public bool isPlaying => _playing;

        public InterstitialAdListener(ToponAdManager adManager)
        {
            _adManager = adManager;
        }

        public void onInterstitialAdClick(string unitId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("[TopOnAd.IAListener] callback onInterstitialAdClick :" + unitId);

            _adManager?.OnAdClicked(AdsShowType.InterstitialAd, callbackInfo);
        }

        /// <summary>
        /// Order: clear playing, preload the same unit, dispatch Closed, then grant the reward.
        /// This makes an interstitial's onSuccess fire on close, after the Closed event.
        /// </summary>
        public void onInterstitialAdClose(string unitId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("[TopOnAd.IAListener]  onInterstitialAdClose :" + unitId);
            _playing = false;
            _adManager.LoadInterstitialAd(unitId);
            _adManager.OnAdClosed(AdsShowType.InterstitialAd);
            _adManager.OnAdReward(AdsShowType.InterstitialAd, callbackInfo);
        }

        public void onInterstitialAdEndPlayingVideo(string unitId)
        {
            Debug.Log("[TopOnAd.IAListener]  onInterstitialAdEndPlayingVideo :" + unitId);
        }

        public void onInterstitialAdFailedToPlayVideo(String unitId, String code, String message)
        {
            Debug.Log("[TopOnAd.IAListener]  onInterstitialAdFailedToPlayVideo :" + unitId + "--code:" + code + "--msg:" + message);
        }

        /// <summary>
        /// Shows only when a show call is waiting on this load. Clearing the flag on every load
        /// keeps background reloads after a close from popping up.
        /// </summary>
        public void onInterstitialAdLoad(String unitId)
        {
            Debug.Log("[TopOnAd.IAListener]  onInterstitialAdLoad :" + unitId);
            if (_adManager._isShowInterstitial)
            {
                ATInterstitialAd.Instance.showInterstitialAd(unitId);
            }
            _adManager._isShowInterstitial = false;
        }

        public void onInterstitialAdLoadFail(String unitId, String code, String message)
        {
            Debug.Log("[TopOnAd.IAListener]  onInterstitialAdLoadFail :" + unitId + "--code:" + code + "--msg:" + message);
        }

        public void onInterstitialAdShow(String unitId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("[TopOnAd.IAListener]  onInterstitialAdShow :" + unitId);
            _playing = true;
            _adManager.OnAdShown(AdsShowType.InterstitialAd, callbackInfo);
        }

        public void onInterstitialAdStartPlayingVideo(String unitId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("[TopOnAd.IAListener]  onInterstitialAdStartPlayingVideo :" + unitId);
            _playing = true;
        }

        public void onInterstitialAdFailedToShow(string unitId)
        {
            Debug.Log("Developer callback onInterstitialAdFailedToShow :" + unitId);
            _playing = false;
        }

        public void onInterstitialAdEndPlayingVideo(string unitId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("onInterstitialAdEndPlayingVideo :" + unitId);
        }
    }

    /// <summary>
    /// Gathers reward evidence during playback and decides on the reward in the close callback.
    /// </summary>
    private class RewardedVideoListener : ATRewardedVideoListener
    {
        private readonly ToponAdManager _adManager;
        private bool _playing = false;

        public bool isPlaying => _playing;

        public RewardedVideoListener(ToponAdManager adManager)
        {
            _adManager = adManager;
        }

        public void onRewardedVideoAdLoaded(String unitId)
        {
            Debug.Log("[TopOnAd.RVListener] onRewardedVideoAdLoaded------");
        }

        public void onRewardedVideoAdLoadFail(String unitId, String code, String message)
        {
            Debug.Log("[TopOnAd.RVListener] onRewardedVideoAdLoadFail------:code" + code + "--message:" + message);
        }

        /// <summary>
        /// Stamps the context's start time before dispatching Shown; playTime in the close callback
        /// is measured from this stamp.
        /// </summary>
        public void onRewardedVideoAdPlayStart(String unitId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("[TopOnAd.RVListener] onRewardedVideoAdPlayStart------");
            _playing = true;
            _adManager.GetAdContext(AdsShowType.RewardedVideo)?.OnPlayStart();
            _adManager?.OnAdShown(AdsShowType.RewardedVideo, callbackInfo);
        }

        public void onRewardedVideoAdPlayEnd(String unitId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("[TopOnAd.RVListener] onRewardedVideoAdPlayEnd------");
        }

        public void onRewardedVideoAdPlayFail(String unitId, String code, String message)
        {
            Debug.Log("[TopOnAd.RVListener] onRewardedVideoAdPlayFail------code:" + code + "---message:" + message);
        }

        /// <summary>
        /// Reloads first, then adds to CanRewardTimes for a play time of at least
        /// recievedRewardMinTime and for isReward. A count above zero grants the reward and starts
        /// the cooldown. Example: onReward fired (1), playTime 25 (2), isReward true (3) gives one
        /// reward through OnAdReward's guard. With playTime 10 and no other signal, the count stays
        /// 0: no reward and no cooldown, but Closed is still dispatched.
        /// </summary>
        public void onRewardedVideoAdPlayClosed(String unitId, bool isReward, ATCallbackInfo callbackInfo)
        {
            Debug.Log("[TopOnAd.RVListener] onRewardedVideoAdPlayClosed------isReward:" + isReward.ToString());
            _playing = false;
            _adManager.LoadRewardedVideo();

            var adContext = _adManager.GetAdContext(AdsShowType.RewardedVideo);
            if (adContext != null)
            {
                if ( adContext.playTime >= _adManager.recievedRewardMinTime)
                {
                    adContext.CanRewardTimes++;
                }

                if (isReward)
                {
                    adContext.CanRewardTimes++;
                }
                
                Debug.Log($"[TopOnAd.RVListener] videoReadyTime:{_adManager.tinyfarmVideoReadyTime}, Time.time:{Time.time}, videoCdTime:{_adManager.tinyfarmVideoCdTime}");
                Debug.Log($"[TopOnAd.RVListener] startTime:{adContext.startPlayTime} , playTime:{adContext.playTime}, recievedRewardMinTime:{_adManager.recievedRewardMinTime}, CanRewardTimes:{adContext.CanRewardTimes}");
                
                if (adContext.CanRewardTimes > 0)
                {
                    _adManager?.OnAdReward(AdsShowType.RewardedVideo, callbackInfo);
                    _adManager.tinyfarmVideoReadyTime = Time.time + _adManager.tinyfarmVideoCdTime;
                }
            }

            _adManager.OnAdClosed(AdsShowType.RewardedVideo);
        }

        public void onRewardedVideoAdPlayClicked(String unitId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("[TopOnAd.RVListener] onRewardVideoAdPlayClicked------");
            _adManager?.OnAdClicked(AdsShowType.RewardedVideo, callbackInfo);
        }

        /// <summary>
        /// Only counts the signal; the reward is decided later in onRewardedVideoAdPlayClosed.
        /// </summary>
        public void onReward(String unitId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("[TopOnAd.RVListener] onReward------");
            var adContext = _adManager.GetAdContext(AdsShowType.RewardedVideo);
            if (adContext != null)
            {
                adContext.CanRewardTimes++;
            }
        }
    }

    /// <summary>
    /// An impression reports Shown and starts loading the next ad. Because the state is SHOWN by
    /// then, that load is not rendered.
    /// </summary>
    private class NativeAdListener : ATNativeAdListener
    {
        private readonly ToponAdManager _adManager;

        public NativeAdListener(ToponAdManager adManager)
        {
            _adManager = adManager;
        }

        public void onAdLoaded(string unitId)
        {
            Debug.Log("[TopOnAd.NADListener] onAdLoaded------:" + unitId);
            _adManager.OnNativeAdLoaded();
        }

        public void onAdLoadFail(string unitId, string code, string message)
        {
            Debug.Log("[TopOnAd.NADListener] onAdLoadFail------:" + unitId + "--code:" + code + "--msg:" + message);
        }

        public void onAdImpressed(string unitId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("[TopOnAd.NADListener] onAdImpressed------:" + unitId);

            if (_adManager != null)
            {
                _adManager.OnAdShown(AdsShowType.NativeAd, callbackInfo);
                _adManager.LoadNativeAd();
            }
        }

        public void onAdClicked(string unitId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("[TopOnAd.NADListener] onAdClicked------:" + unitId);
            _adManager?.OnAdClicked(AdsShowType.NativeAd, callbackInfo);
        }

        public void onAdVideoStart(string unitId)
        {
            Debug.Log("[TopOnAd.NADListener] onAdVideoStart------:" + unitId);
            if (_adManager != null)
            {
                _adManager.LoadNativeAd();
            }
        }

        public void onAdVideoEnd(string unitId)
        {
            Debug.Log("[TopOnAd.NADListener] onAdVideoEnd------:" + unitId);
            // Native video end is reported as a close of the NativeAd context.
            _adManager.OnAdClosed(AdsShowType.NativeAd);
        }

        public void onAdVideoProgress(string unitId, int progress)
        {
            Debug.Log("[TopOnAd.NADListener] onAdVideoProgress------:" + unitId);
        }

        public void onAdCloseButtonClicked(string unitId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("[TopOnAd.NADListener] onAdCloseButtonClicked------:" + unitId);
        }
    }

    /// <summary>
    /// A click reports Clicked and then calls LoadBannerAd, which removes the current banner and
    /// loads a new one.
    /// </summary>
    private class BannerCallback : ATBannerAdListener
    {
        private readonly ToponAdManager _adManager;

        public BannerCallback(ToponAdManager adManager)
        {
            _adManager = adManager;
        }
        public void onAdAutoRefresh(String unitId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("[TopOnAd.BanListener] onAdAutoRefresh unitId:" + unitId);
        }

        public void onAdAutoRefreshFail(String unitId, String code, String message)
        {
            Debug.Log("[TopOnAd.BanListener] unit " + unitId + ", code:" + code + ", message: " + message);
        }

        public void onAdClick(String unitId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("[TopOnAd.BanListener] onAdClick unitId:" + unitId);
            _adManager.OnAdClicked(AdsShowType.BannerAd, callbackInfo);
            _adManager.LoadBannerAd();
        }

        public void onAdClose(String unitId)
        {
            Debug.Log("[TopOnAd.BanListener] onAdClose unitId:" + unitId);
            _adManager.OnAdClosed(AdsShowType.BannerAd);
        }

        public void onAdImpress(String unitId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("[TopOnAd.BanListener] onAdImpress unitId:" + unitId);
            _adManager.OnAdShown(AdsShowType.BannerAd, callbackInfo);
        }

        public void onAdLoad(String unitId)
        {
            // ShowBannerAd is called without the rect argument, so it uses the rect from AdsUtils.
            Debug.Log("[TopOnAd.BanListener] onAdLoad unitId:" + unitId);
            _adManager.ShowBannerAd();
        }

        public void onAdLoadFail(String unitId, String code, String message)
        {
            Debug.Log("[TopOnAd.BanListener] onAdLoadFail unit " + unitId + ", code:" + code + ", message: " + message);
        }

        public void onAdCloseButtonTapped(String unitId, ATCallbackInfo callbackInfo)
        {
            Debug.Log("[TopOnAd.BanListener] onAdCloseButtonTapped " + unitId);
        }
    }

    /// <summary>
    /// Per-show state: the event source, counters that make each event dispatch once, the reward
    /// evidence count, the native rect and the play start stamp.
    /// </summary>
    private class AdContext
    {
        public readonly object AdsEventSource;
        public readonly AdsShowType ShowType;
        public string UnitId { get; set; }
        public int ClickTimes { get; set; }
        public int RewardTimes { get; set; }
        public int CloseTimes { get; set; }

        /// <summary>
        /// Incremented by onReward and by the close checks, and read once in
        /// onRewardedVideoAdPlayClosed.
        /// </summary>
        public int CanRewardTimes { get; set; }

        public Rect nativeAdRect { get; set; }

        /// <summary>
        /// Stays 0 until OnPlayStart stores a timestamp from StringUtils.GetTimeStamp.
        /// </summary>
        public int startPlayTime { get; set; }

        /// <summary>
        /// Computed on each read from the current timestamp. Example: a start of 1000 read at 1025
        /// gives 25.
        /// </summary>
        public int playTime => StringUtils.GetTimeStamp() - startPlayTime;
        public readonly Action Callback;

        public AdContext(object adsEventSource, AdsShowType showType, Action callback)
        {
            AdsEventSource = adsEventSource;
            ShowType = showType;
            Callback = callback;
        }

        public void OnPlayStart()
        {
            startPlayTime = StringUtils.GetTimeStamp();
        }
    }

    /// <summary>
    /// CLOSE means no native ad is requested, START_LOAD means waiting to render a requested ad,
    /// and SHOWN means rendered.
    /// </summary>
    private enum NativeAdUserState
    {
        CLOSE = 0,
        START_LOAD = 1,
        SHOWN = 2
    }
}
