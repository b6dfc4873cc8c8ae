// Stand-in for the WeChat sign-in service behind the Java class com.zalrevik.social.wechat.WechatHelper, reached through the
// Android bridge: it answers the listener proxy at once with raw results in the form the WeChat clients decode.
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace com.zalrevik.social.wechat
{
    [AndroidJavaStandIn("com.zalrevik.social.wechat.WechatHelper")]
    public class WechatHelper
    {
        readonly AndroidJavaProxy _listener;
        readonly string _openid = "o" + Guid.NewGuid().ToString("N");

        public WechatHelper(object listener) { _listener = (AndroidJavaProxy)listener; }

        public void initialize(string appId, string appSecret) { Debug.LogFormat("[WechatHelper] initialize {0}", appId); }

        public void authorize()
        {
            Answer("onAuthorizeResult", new Dictionary<string, object> { { "errcode", 0 }, { "code", Guid.NewGuid().ToString("N") } });
        }

        public void exchangeAccessToken(string code)
        {
            Answer("onAccessToken", new Dictionary<string, object>
            {
                { "access_token", Guid.NewGuid().ToString("N") }, { "refresh_token", Guid.NewGuid().ToString("N") },
                { "openid", _openid }, { "expires_in", 7200 }
            });
        }

        public void getUserInfo(string accessToken, string openid)
        {
            Answer("onUserInfo", new Dictionary<string, object> { { "openid", openid }, { "nickname", "WeChat user" }, { "headimgurl", "" } });
        }

        void Answer(string method, Dictionary<string, object> result)
        {
            _listener.Invoke(method, new object[] { JsonMapper.ToJson(result) });
        }
    }
}
