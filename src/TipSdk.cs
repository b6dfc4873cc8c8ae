/*
 * Posts device reports and ad-show reports as form fields to two HTTP endpoints. Each report is
 * signed with a lowercase MD5 hash whose input ends with md5key. Initialize must run before
 * ReportAdEvent, because it builds the ad-type mapping that call reads; ReportDevice does not use
 * the mapping. Both reports use the current time in milliseconds as tm, both inside the hashed
 * string and as a sent field. Sends are fire-and-forget, from a coroutine that only logs the
 * response.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using LitJson;
using Zalrevik;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Serialized by LitJson into the info field of the device report, so the property names are the
/// JSON field names.
/// </summary>
public class TipDeviceReq
{
    public string id { get; set; }             // 账号
    public string os_type { get; set; }        // (普通安卓=0 ，H5=4,IOS=5) 不能为空
    public string os_version { get; set; }     // ios需要版本号, 不能为空
    public string imei { get; set; }           // 有android_id 可以为空
    public string oaid { get; set; }           // 有android_id 可以为空
    public string androidid { get; set; }      // 安卓没有imei需要android_id
    public string gtype { get; set; }          // 游戏编号 md5key
    public string brand { get; set; }          // iPhone,samsung
    public string model { get; set; }          // iPhone6, SM-G9500
}

/// <summary>
/// Carries the ad event values; ReportAdEvent copies its fields into form fields instead of
/// serializing it.
/// </summary>
public class TipDeviceEventReq
{
    public string id { get; set; }             // 账号
    public string gtype { get; set; }          // 游戏编号 md5key
    public string pos { get; set; }            // INT：插屏；REWARD：激励视频；BANNER：横幅；SPLASH：开屏；NATIVE: 信息流
    public string action { get; set; }         // C：点击 S：展示
    public string code { get; set; }           // 广告位代码 不能为空
    public string cpm { get; set; }            // CPM广告消耗 单位 元  ( C：点击 消耗为 0)    
    public string tm { get; set; }             // int 当前时间毫秒数
}

public class TipSdk
{
    [Value("social.tip.md5key")]
    public string md5key { get; set; }
    [Value("social.tip.gtype")]
    public string gtype { get; set; }
    
    private IDictionary<AdsShowType, string> _adsTypeMapping;
    
    public void Initialize()
    {
        var adsTypeMapping = new Dictionary<AdsShowType, string>();
        adsTypeMapping[AdsShowType.RewardedVideo] = "REWARD";
        adsTypeMapping[AdsShowType.InterstitialAd] = "INT";
        adsTypeMapping[AdsShowType.BannerAd] = "BANNER";
        adsTypeMapping[AdsShowType.NativeAd] = "NATIVE";
        adsTypeMapping[AdsShowType.SplashAd] = "SPLASH";
        _adsTypeMapping = adsTypeMapping;
    }
    
    public void ReportDevice(string accountId)
    {
        // os_type, os_version, brand and model are fixed literals. Each device identifier falls
        // back to an empty string when AndroidUtils returns null.
        var infoJson = JsonMapper.ToJson(new TipDeviceReq()
        {
            id = accountId,
            os_type = "0",
            os_version = "11.3",
            imei = Zalrevik.AndroidUtils.GetDeviceId() ?? "",
            oaid = Zalrevik.AndroidUtils.GetOaid() ?? "",
            androidid = Zalrevik.AndroidUtils.GetAndroidId() ?? "",
            gtype = gtype,
            brand = "brand",
            model = "model"
        });
        var tm = GameUtils.CurrentTimeMillis().ToString();
        // The hash covers the exact JSON text sent as info, followed by tm and md5key.
        var sign = GameUtils.Md5Encrypt(infoJson + tm + md5key).ToLower();
        var parameters = new Dictionary<string, string>();
        parameters["info"] = infoJson;
        parameters["tm"] = tm;
        parameters["hash"] = sign;
        SendHttpRequest("https://mapi.tiplog.example/api/v1/third/device", parameters);
    }

    public  void ReportAdEvent(string accountId, AdsEvent adsEvent)
    {
        // Only Shown actions are reported, which is why action is later fixed to S.
        if (adsEvent.ActionType != AdsActionType.Shown)
        {
            return;
        }
        // Show types without a mapping entry are dropped silently.
        string pos = _adsTypeMapping.ContainsKey(adsEvent.ShowType) ? _adsTypeMapping[adsEvent.ShowType] : null;
        if (pos == null)
        {
            return;
        }
        var code = "";
        double cpm = 0;
        // Without callback info, code stays empty and cpm stays 0.
        if (adsEvent.AdCallbackInfo != null)
        {
            code = adsEvent.AdCallbackInfo.adunit_id;
            // cpm is seven times the source price, e.g. a price of 1.5 gives 10.5.
            cpm = 7 * adsEvent.AdCallbackInfo.adsource_price;
        }
        
        var tm = GameUtils.CurrentTimeMillis().ToString();

        var req = new TipDeviceEventReq();
        req.id = accountId;
        req.gtype = gtype;
        req.pos = pos;
        req.action = "S";
        req.code = code;
        // Invariant culture keeps a dot as the decimal separator, so 10.5 is sent and hashed as
        // "10.5" on every device locale.
        req.cpm = cpm.ToString(CultureInfo.InvariantCulture);
        req.tm = tm;
        
        // The hash covers id, gtype, cpm, tm and md5key joined with no separator; pos, action and
        // code are not part of it.
        var sign = GameUtils.Md5Encrypt(req.id + req.gtype + req.cpm + req.tm + md5key).ToLower();

        var parameters = new Dictionary<string, string>();
        parameters["id"] = req.id;
        parameters["gtype"] = req.gtype;
        parameters["pos"] = req.pos;
        parameters["action"] = req.action;
        parameters["code"] = req.code;
        parameters["cpm"] = req.cpm;
        parameters["tm"] = req.tm;
        parameters["hash"] = sign;
        SendHttpRequest("https://mapi.tiplog.example/api/v1/third/device_event", parameters);
    }

    private void SendHttpRequest(string url, Dictionary<string, string> parameters)
    {
        AsyncTaskUtils.StartCoroutine(DoSendHttpRequest(url, parameters));
    }

    /// <summary>
    /// The StringBuilder text is only for the log; UnityWebRequest.Post form-encodes the dictionary
    /// itself.
    /// </summary>
    private IEnumerator DoSendHttpRequest(string url, Dictionary<string, string> formFields)
    {
        var builder = new StringBuilder();
        foreach (var field in formFields)
        {
            builder.Append("&" + field.Key + "=" + field.Value);
        }
        Debug.Log($"[Tip] request: {url} ---- {builder}");
        UnityWebRequest webRequest = UnityWebRequest.Post(url, formFields);
        UnityWebRequestAsyncOperation webRequestAsyncOperation = webRequest.SendWebRequest();
        // Resumes once the request completes or fails; the result is not checked before the body
        // is read.
        yield return webRequestAsyncOperation;
        Debug.Log("[Tip] response:" + webRequest.downloadHandler.text);
        webRequest.Dispose();
    }
}
