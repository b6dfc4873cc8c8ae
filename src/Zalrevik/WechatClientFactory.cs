/*
 * Builds a WeChat client from three environment keys: app id, app secret and universal links. Any
 * missing key leaves the matching WechatProperties value null. The Android client is returned on
 * every platform.
 */
using UnityEngine;

namespace Zalrevik
{
    public class WechatClientFactory
    {
        public static IWechatClient BuildWechatClient(IEnvironment env)
        {
            var wechatAppId = env["social.wechat.app-id"];
            var wechatAppSecret = env["social.wechat.app-secret"];
            var wechatUniversalLinks = env["social.wechat.universal-links"];
            var wechatProps = new WechatProperties();
            wechatProps.appId = wechatAppId;
            wechatProps.appSecret = wechatAppSecret;
            wechatProps.universalLinks = wechatUniversalLinks;
            IWechatClient client;
            client = new WechatAndroidClient();
            client.properties = wechatProps;
            return client;
        }
    }
}
