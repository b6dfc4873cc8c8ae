// Stand-in for the TopOn (AnyThink) ad SDK, AnyThinkAds.Api: SDK start-up; it answers its listener on a later frame.
using System.Collections.Generic;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public interface ATSDKInitListener
    {
        void initSuccess();
        void initFail(string message);
    }

    public static class ATSDKAPI
    {
        public static void setChannel(string channel) { Debug.LogFormat("[AnyThinkAds] channel {0}", channel); }

        public static void initCustomMap(Dictionary<string, string> customMap) { Debug.LogFormat("[AnyThinkAds] custom map of {0} entries", customMap.Count); }

        public static void setLogDebug(bool debug) { Debug.LogFormat("[AnyThinkAds] log debug {0}", debug); }

        public static void initSDK(string appId, string appKey, ATSDKInitListener listener)
        {
            Debug.LogFormat("[AnyThinkAds] init app {0}", appId);
            // This stub always answers initSuccess on a later frame and never calls initFail,
            // whereas the real SDK can report a failed start-up.
            ATRunner.Later(0, listener.initSuccess);
        }

        public static void addNetworkGDPRInfo(int networkType, Dictionary<string, object> info)
        {
            Debug.LogFormat("[AnyThinkAds] GDPR info for network {0}: {1}", networkType, string.Join(",", info.Keys));
        }
    }
}
