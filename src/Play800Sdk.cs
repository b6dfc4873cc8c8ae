/*
 * Reports activation, login and ad show or click events to two HTTP logging endpoints by building
 * parameter dictionaries and sending them as GET query strings. Activation and login logs carry an
 * MD5 sign over the key, the site and the timestamp. Ad logs carry a sign over all of their
 * parameters sorted by key. The device field comes from GetImei, which asks the Android telephony
 * service and falls back to GameUtils.GetDeviceID on any exception. Sends are not awaited: each
 * one starts a coroutine through AsyncTaskUtils that only logs the response.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;


public class Play800Sdk : SdkLike
{
    /// <summary>
    /// Ad type codes, sent as link_type; getCodeId maps each one to its ad unit id field.
    /// </summary>
    public static string AD_TYPE_NATIVE = "1";
    public static string AD_TYPE_REWARD = "2";
    public static string AD_TYPE_SPLASH = "4";
    public static string AD_TYPE_INTERSTITIAL = "5";
    public static string AD_TYPE_BANNER = "6";

    
    private string csj_banner_id = "YOUR_CSJ_BANNER_ID";
    private string csj_native_id = "YOUR_CSJ_NATIVE_ID";
    private string csj_splash_id = "YOUR_CSJ_SPLASH_ID";
    private string csj_interstitial_id = "YOUR_CSJ_INTERSTITIAL_ID";
    private string csj_reward_id = "YOUR_CSJ_REWARD_ID";
    
    private const string LOG_API_URL = "http://data.play800.cn/sdklog/"; 
    private const string AD_API_URL = "http://data.adlog.example/log/";
    private const string SITE = "YOUR_SITE";
    private const string KEY = "YOUR_PLAY800_KEY";
    private const string SID = "1";
    private const string GID = "YOUR_GAME_ID";
    
    public void Init()
    {
        SendActivateLog();
    }
    
    public static AndroidJavaObject getApplicationContext()
    {
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return currentActivity.Call<AndroidJavaObject>("getApplicationContext");
            }
        }
    }
    /// <summary>
    /// Any exception from the Java calls is logged and replaced by GameUtils.GetDeviceID(). A null
    /// returned by getDeviceId without throwing is passed through unchanged.
    /// </summary>
    public string GetImei()
    {
        try
        {
            AndroidJavaObject context = getApplicationContext();
            AndroidJavaClass contextClass = new AndroidJavaClass("android.content.Context");
            string TELEPHONY_SERVICE = contextClass.GetStatic<string>("TELEPHONY_SERVICE");
            AndroidJavaObject telephonyManager = context.Call<AndroidJavaObject>("getSystemService", TELEPHONY_SERVICE);

            var imei =  telephonyManager.Call<string>("getDeviceId");
            Debug.Log(imei);
            return imei;
        }
        catch (System.Exception e)
        {
            Debug.Log(e);
        }
        return GameUtils.GetDeviceID();
    }
    public string getAID()
    {
        return "YOUR_PLAY800_AID";
    }

    /// <summary>
    /// Joins key=value pairs with &amp; in key order, so {b:2, a:1} gives "a=1&amp;b=2". It then
    /// wraps the result as SITE + body + KEY and returns its MD5. Callers add "sign" only after
    /// this returns, so the sign is never part of its own input.
    /// </summary>
    private string GetAdSign(Dictionary<string, string> parameters)
    {
        List<string> keys = new List<string>();
        keys.AddRange(parameters.Keys);
        // Sorting makes the sign independent of dictionary enumeration order.
        keys.Sort();
        string body = "";
        for (int i = 0; i < keys.Count; i++)
        {
            string key = keys[i];
            body += key + "=" + parameters[key] + "&";
        }
        // Drops the trailing &. An empty dictionary would make this Substring(0, -1), which
        // throws, but both callers pass eleven entries.
        body = body.Substring(0, body.Length - 1);
        body = SITE + body + KEY;
        return GameUtils.Md5Encrypt(body);
    }

    /// <summary>
    /// Comparison is exact string equality; an unknown type yields an empty string, which is then
    /// sent as link_code.
    /// </summary>
    private string getCodeId(string adType)
    {
        if (AD_TYPE_BANNER.Equals(adType))
        {
            return csj_banner_id;
        }
        if (AD_TYPE_NATIVE.Equals(adType))
        {
            return csj_native_id;
        }
        if (AD_TYPE_INTERSTITIAL.Equals(adType))
        {
            return csj_interstitial_id;
        }
        if (AD_TYPE_REWARD.Equals(adType))
        {
            return csj_reward_id;
        }
        if (AD_TYPE_SPLASH.Equals(adType))
        {
            return csj_splash_id;
        }

        return "";
    }

    /// <summary>
    /// Signs eleven parameters, then adds sign and sends to the advShow path; SendAdClick is
    /// identical except for the advClick path.
    /// </summary>
    public void SendAdShow(string adType)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["aid"] =  getAID();
        parameters["sid"] = SID;
        parameters["uid"] = GameUtils.GetDeviceID();
        parameters["device"] = GetImei();
        parameters["device_type"] = "android";
        parameters["ip"] = "127.0.0.1";
        parameters["link_type"] = adType;
        parameters["time"] = ""+GameUtils.CurrentTimeMillis()/1000;
        parameters["site"] = SITE;
        parameters["channel"] = "csj";
        parameters["link_code"] = getCodeId(adType);
        var sign = GetAdSign(parameters);
        parameters["sign"] = sign;
        SendHttpRequest(AD_API_URL + "advShow", parameters);
    }
    public void SendAdClick(string adType)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["aid"] = getAID();
        parameters["sid"] = SID;
        parameters["uid"] =  GameUtils.GetDeviceID();
        parameters["device"] = GetImei();
        parameters["device_type"] = "android";
        parameters["ip"] = "127.0.0.1";
        parameters["link_type"] = adType;
        parameters["time"] = ""+GameUtils.CurrentTimeMillis()/1000;
        parameters["site"] = SITE;
        parameters["channel"] = "csj";
        parameters["link_code"] = getCodeId(adType);
        var sign = GetAdSign(parameters);
        parameters["sign"] = sign;
        SendHttpRequest(AD_API_URL + "advClick", parameters);
    }

    // 账号激活首次开启日志/activate_log
    public  void SendActivateLog()
    {
        // The same time value feeds both the sign and the time field, so the two always agree.
        var time = GameUtils.CurrentTimeMillis()/1000;
        // Unlike the ad logs, this sign covers only KEY, SITE and the timestamp (which appears
        // twice). Fields added later, such as device and modeltype, are therefore not covered by
        // it.
        var sign = GameUtils.Md5Encrypt($"{KEY}WX{SITE}WX{time}{time}");
        
        var parameters = new Dictionary<string, string>();
        parameters["site"] = SITE;
        parameters["aid"] = getAID();
        parameters["time"] = $"{time}";
        parameters["sign"] = sign;
        parameters["device"] = GetImei();
        parameters["ip"] = "127.0.0.1";
        parameters["modeltype"] = "android";
        
        SendHttpRequest(LOG_API_URL + "activate_log", parameters);
    }
    
    // 账号登录日志/login_log
    public void SendLoginLog()
    {
        // Signed exactly as the activation log; none of the added account or device fields enter
        // the sign.
        var time = GameUtils.CurrentTimeMillis()/1000;
        var sign = GameUtils.Md5Encrypt($"{KEY}WX{SITE}WX{time}{time}");
        
        var parameters = new Dictionary<string, string>();
        parameters["site"] = SITE;
        parameters["aid"] = getAID();
        parameters["time"] = $"{time}";
        parameters["sign"] = sign;
        
        parameters["device"] = GetImei();
        
        parameters["ip"] = "127.0.0.1";
        parameters["uid"] = GameUtils.GetDeviceID();
        parameters["gid"] = GID;
        parameters["sid"] = SID;
        parameters["roleid"] = "";
        parameters["rolename"] = "";
        parameters["level"] = "0";
        parameters["device_model"] = SystemInfo.deviceModel;
        // Formatted as width*height, e.g. 1080*1920.
        parameters["device_resolution"] = $"{Screen.width}*{Screen.height}";
        // Sends the enum name of Unity's reachability state, such as ReachableViaLocalAreaNetwork.
        parameters["device_net"] = Application.internetReachability.ToString();
        parameters["modeltype"] = "android";
        
        SendHttpRequest(LOG_API_URL + "login_log", parameters);
    }
    
    /// <summary>
    /// Flags are checked banner first, so the first matching flag wins. With no flag set the result
    /// stays the reward code, and the splash code is never produced.
    /// </summary>
    private string ToPlay800AdType(AdsEvent data)
    {
        string result = AD_TYPE_REWARD;
        if (data.IsBannerAd)
        {
            result = AD_TYPE_BANNER;
        }
        else if(data.IsRewardedVideo)
        {
            result = AD_TYPE_REWARD;
        }
        else if (data.IsInterstitialAd)
        {
            result = AD_TYPE_INTERSTITIAL;
        }
        else if (data.IsNativeAd)
        {
            result = AD_TYPE_NATIVE;
        }

        return result;
    }
    
    private void SendHttpRequest(string url, Dictionary<string, string> parameters)
    {
        AsyncTaskUtils.StartCoroutine(_SendHttpRequest(url, parameters));
    }

    /// <summary>
    /// Parameters are appended to the url without escaping, in dictionary order. With null or no
    /// parameters the url is requested bare.
    /// </summary>
    private IEnumerator _SendHttpRequest(string url, Dictionary<string, string> parameters)
    {
        if (parameters != null && parameters.Count > 0)
        {
            url += "?";
            foreach (var parameter in parameters)
            {
                url += parameter.Key + "=" + parameter.Value + "&";
            }
            url = url.Substring(0, url.Length-1);
        }
        Debug.Log("send play800 request:" + url);
        UnityWebRequest webRequest = UnityWebRequest.Get(url);
        UnityWebRequestAsyncOperation webRequestAsyncOperation = webRequest.SendWebRequest();
        // Resumes when the request finishes, whether it succeeded or failed. No error is checked:
        // the body is logged and the request disposed.
        yield return webRequestAsyncOperation;
        Debug.Log("response:" + webRequest.downloadHandler.text);
        webRequest.Dispose();
    }
}
