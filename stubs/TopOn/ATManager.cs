// Stand-in for the TopOn (AnyThink) ad SDK's demo helper, AnyThinkAds.Demo.ATManager: the members the ad manager uses.
using UnityEngine;
using AnyThinkAds.Api;

namespace AnyThinkAds.Demo
{
    public static class ATManager
    {
        public static ATNativeAdView anyThinkNativeAdView;

        public static void loadToolsPlugins() { Debug.Log("[AnyThinkAds] tools plugins loaded"); }
    }
}
