/*
 * A client that does no WeChat work: each method only logs. SetListener discards the listener, so
 * no callbacks ever arrive.
 */
using UnityEngine;

namespace Zalrevik
{
    class WechatNoopClient : IWechatClient
    {
        public WechatProperties properties { get; set; }

        public void Initialize()
        {
            // properties must be set before Initialize, since appId is read from it here.
            Debug.Log("[WechatNoopClient] Initialize appId:$" + properties.appId);
        }

        public void Authorize()
        {
            Debug.Log("[WechatNoopClient] Authorize");
        }

        public void ExchangeAccessToken(string code)
        {
            Debug.Log("[WechatNoopClient] ExchangeAccessToken");
        }

        public void GetUserInfo(string accessToken, string openid)
        {
            Debug.Log("[WechatNoopClient] GetUserInfo");
        }

        public void SetListener(IWechatListener listener)
        {
            Debug.Log("[WechatNoopClient] SetListener");
        }
    }
}
