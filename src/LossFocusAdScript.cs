/*
 * Reacts to the app losing and regaining focus, using the static isPlayingAddOut flag that the
 * TopOn video start callback also sets. Services are fetched 0.1 seconds after Start. After a long
 * absence with no ad flagged, it refreshes if a video ad is playing; otherwise it flags an ad and
 * shows an interstitial for an authorised account. Any other return clears the flag and asks the
 * context to refresh the farmland list.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

public class LossFocusAdScript : MonoBehaviour
{
    //=======================================================
    //- 失去焦点设置使用

    private bool hasLostFocus = false;
    private int lostFocusTime = 0;
    //用失去焦点得恢复焦点时间来判断时间过程，才考虑给出提示
    private float showChaPinLimitTime = 15f; //观看插屏广告限定时间

    /// <summary>
    /// The flag is static, so every instance shares it, and the static OnVideoStartShow callback
    /// sets it.
    /// </summary>
    static bool isPlayingAddOut = false;
    AdsServiceLike adsService;
    AccountManager accountManager;

    IEventDispatcher dispatcher = null;

    public IEventDispatcher contextDispatcher
    {
        get
        {
            if (dispatcher == null)
            {
                dispatcher = StrangeIocUtils.GetContextDispatcher();
            }
            return dispatcher;
        }
    }

    void Start()
    {
        Invoke("GetParameter", 0.1f);
    }

    void GetParameter()
    {
        adsService = StrangeIocUtils.GetInstance<AdsServiceLike>();
        accountManager = StrangeIocUtils.GetInstance<AccountManager>();
        //一定要先判断广告游戏播放状态
        if (adsService is ToponAdManager)
        {
            ((ToponAdManager)adsService).OnVideoStartShow += OnVideoStartShow;//TOPon广告有些机型失去焦点，无法捕获
        }
    }

    public static void OnVideoStartShow()
    {
        isPlayingAddOut = true;
        Debug.LogWarning("isPlayingAddOut---true");
    }

    private void OnApplicationFocus(bool isFocus)
    {
        if (isFocus)
        {
            int currentTime = StringUtils.GetTimeStamp();
            Debug.LogWarning("获得焦点 " + currentTime);

            // The gap is measured in StringUtils.GetTimeStamp units. For example, a loss at 100
            // and a return at 120 give 20, which is above the limit of 15, so the ad path is
            // taken.
            if (hasLostFocus && (currentTime - lostFocusTime) > showChaPinLimitTime && !isPlayingAddOut)
            {
                if (adsService.IsVideoAdPlaying())
                {
                    FreshFarmLandRequest();
                }
                else
                {
                    isPlayingAddOut = true;//防止多个广告的情况进入
                                           //隔断时间后，播放插屏广告
                    if (accountManager.isAccountAuth)
                    {
                        adsService.ShowInterstitialAd(EventSource.ForcusIN, () =>
                        {
                        });
                    }
                }
            }
            else
            {
                // A short absence, or a return while an ad was flagged, clears the flag and
                // refreshes, so the next long absence can show an ad again.
                isPlayingAddOut = false;//防止播放广告后再次获取焦点卡顿直接进入主界面
                FreshFarmLandRequest();
            }

            hasLostFocus = false;
        }
        else
        {
            hasLostFocus = true;
            lostFocusTime = StringUtils.GetTimeStamp();
            Debug.Log("失去焦点 " + lostFocusTime);
        }
    }

    void FreshFarmLandRequest()
    {
        // A refresh is requested only for an authorised account, and it is skipped until
        // accountManager has been fetched.
        if (accountManager != null && accountManager.isAccountAuth)
        {
            contextDispatcher.Dispatch(FarmEventType.FarmlandFreshListInfoRequest);
        }
    }
}
