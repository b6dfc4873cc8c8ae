using UnityEngine;

namespace Zalrevik
{
    /// <summary>
    /// Bridge to the native iOS WeChat plugin. This build has no iOS player, so the calls are only
    /// logged.
    /// </summary>
    public static class WechatIosBridge
    {
        public static void Initialize(string appId, string universalLinks)
        {
            Debug.LogFormat("[WechatIosBridge] Initialize appId:{0}: no iOS plugin here", appId);
        }

        public static void Authorize()
        {
            Debug.Log("[WechatIosBridge] Authorize: no iOS plugin here");
        }
    }
}
