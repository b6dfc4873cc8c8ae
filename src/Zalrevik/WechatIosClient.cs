/*
 * iOS WeChat client kept as one lazily created instance. Initialize and Authorize go through
 * WechatIosBridge. Each message coming back from iOS is decoded as JSON and passed to the listener
 * as an authorize result. Token exchange and user info throw NotSupportedException.
 */
using UnityEngine;
using Zalrevik;
using System;

namespace Zalrevik
{
    class WechatIosClient : IWechatClient
    {
        private static WechatIosClient _INSTANCE;

        private IWechatListener _listener;
        private WechatProperties _properties;

        public static WechatIosClient GetInstance()
        {
            // Creation has no locking, so the single-instance rule holds only for calls made from
            // one thread.
            if (_INSTANCE == null)
            {
                _INSTANCE = new WechatIosClient();
            }
            return _INSTANCE;
        }

        private WechatIosClient() { }

        public WechatProperties properties { get => _properties; set => _properties = value; }

        public void SetListener(IWechatListener listener)
        {
            _listener = listener;
        }

        public void Initialize()
        {
            // properties must be set first; only appId and universalLinks are passed to the
            // bridge.
            WechatIosBridge.Initialize(properties.appId, properties.universalLinks);
        }

        public void Authorize()
        {
            WechatIosBridge.Authorize();
        }

        public void ExchangeAccessToken(string code)
        {
            throw new NotSupportedException();
        }

        public void GetUserInfo(string accessToken, string openid)
        {
            throw new NotSupportedException();
        }

        // Ios回调
        public void MessageFromIos(string msg)
        {
            Debug.Log("[WechatIosClient] MessageFromIos " + msg);
            // Every message is treated as an authorize result, and msg must be a JSON object for
            // DecodeValues.
            _listener?.OnAuthorizeResult(new WechatResponse(WechatUtils.DecodeValues(msg)));
        }
    }
}
