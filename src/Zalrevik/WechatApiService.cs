/*
 * Runs WeChat OAuth HTTP GET requests on new threads and hands the decoded result to a callback.
 * Each call builds its query parameters and fetches the body through the rest template. It then
 * wraps the decoded JSON in a WechatResponse and invokes onSuccess on that worker thread.
 */
using System;
using System.Collections.Generic;

namespace Zalrevik
{
    class WechatApiService
    {
        private WechatRestTemplate _restTemplate;

        public void ExchangeAccessTokenAsync(string code, Action<WechatResponse> onSuccess)
        {
            IDictionary<string, object> parameters = new Dictionary<string, object>();
            parameters["appid"] = "appId";
            parameters["secret"] = "appSecret";
            parameters["code"] = code;
            parameters["grant_type"] = "authorization_code";
            // onSuccess runs on this new thread, not Unity's main thread, so a callback that
            // touches Unity objects must switch threads itself. An exception from the request or
            // from decoding is not caught here, so onSuccess is not called.
            new System.Threading.Thread(() => {
                string responseBody = _restTemplate.GetForString("https://api.weixin.qq.com/sns/oauth2/access_token", parameters);
                var resp = new WechatResponse(WechatUtils.DecodeValues(responseBody));
                onSuccess(resp);
            }).Start();
        }

        public void GetUserInfoAsync(string accessToken, string openid, Action<WechatResponse> onSuccess)
        {
            IDictionary<string, object> parameters = new Dictionary<string, object>();
            parameters["access_token"] = accessToken;
            parameters["openid"] = openid;
            // Same threading as the token exchange: the callback runs on the worker thread, and a
            // failure skips it.
            new System.Threading.Thread(() => {
                //请求
                string responseBody = _restTemplate.GetForString("https://api.weixin.qq.com/sns/userinfo", parameters);
                var resp = new WechatResponse(WechatUtils.DecodeValues(responseBody));
                onSuccess(resp);
            }).Start();
        }

    }
}
