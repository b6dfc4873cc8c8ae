/*
 * Runs WeChat login on Android by calling a Java helper object that Initialize creates. As a Java
 * proxy for the listener interface, this class also receives results back as JSON strings. Each
 * on* callback decodes the JSON into a WechatResponse and forwards it to the listener from
 * SetListener, if one is set. properties must be set before Initialize. Initialize must run before
 * Authorize, ExchangeAccessToken or GetUserInfo.
 */
using Zalrevik;
using UnityEngine;

namespace Zalrevik
{
    class WechatAndroidClient : AndroidJavaProxy, IWechatClient
    {
        private string _appId;
        private string _appSecret;
        private AndroidJavaObject _wechatHelper;
        private IWechatListener _listener;
        private WechatApiService _wechatApiService;
        private WechatProperties _properties;

        /// <summary>
        /// The base call names the Java interface this proxy implements, so Java-side calls reach
        /// the lowercase on* methods by name.
        /// </summary>
        public WechatAndroidClient() : base("com.zalrevik.social.wechat.WechatListener")
        {
            Debug.Log("[WechatAndroidClient] construct");
        }

        public WechatProperties properties { get => _properties; set => _properties = value; }

        public void Initialize()
        {
            string appId = _properties.appId;
            string appSecret = _properties.appSecret;
            Debug.Log("[WechatAndroidClient] Initialize appId:$" + appId);
            _appId = appId;
            _appSecret = appSecret;
            // The helper's constructor receives this proxy, so the Java side gets an object
            // implementing the listener interface.
            AndroidJavaObject wechatHelper = new AndroidJavaObject("com.zalrevik.social.wechat.WechatHelper", this);
            wechatHelper.Call("initialize", appId, appSecret);
            _wechatHelper = wechatHelper;
        }

        public void Authorize()
        {
            Debug.Log("[WechatAndroidClient] Authorize");
            // Until Initialize runs, _wechatHelper is null and this call throws
            // NullReferenceException.
            _wechatHelper.Call("authorize");
        }

        public void ExchangeAccessToken(string code)
        {
            _wechatHelper.Call("exchangeAccessToken", code);
        }

        public void GetUserInfo(string accessToken, string openid)
        {
            _wechatHelper.Call("getUserInfo", accessToken, openid);
        }

        public void SetListener(IWechatListener listener)
        {
            _listener = listener;
        }

        /// <summary>
        /// rawResult must be a JSON object, since DecodeValues reads its keys. With no listener
        /// set, the decoded result is dropped.
        /// </summary>
        public void onAuthorizeResult(string rawResult)
        {
            Debug.Log("[WechatAndroidClient] onAuthorizeResult " + rawResult);
            _listener?.OnAuthorizeResult(new WechatResponse(WechatUtils.DecodeValues(rawResult)));
        }

        public void onAccessToken(string rawResult)
        {
            Debug.Log("[WechatAndroidClient] onAccessToken");
            _listener?.OnAccessToken(new WechatResponse(WechatUtils.DecodeValues(rawResult)));
        }

        public void onUserInfo(string rawResult)
        {
            Debug.Log("[WechatAndroidClient] onUserInfo " + rawResult);
            _listener?.OnUserInfo(new WechatResponse(WechatUtils.DecodeValues(rawResult)));
        }
    }
}
