// Stand-in for the TopOn (AnyThink) ad SDK: native ads and their layout. A load is ready a few seconds later; a render is impressed on a later frame.
using System.Collections.Generic;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public interface ATNativeAdListener
    {
        void onAdLoaded(string unitId);
        void onAdLoadFail(string unitId, string code, string message);
        void onAdImpressed(string unitId, ATCallbackInfo callbackInfo);
        void onAdClicked(string unitId, ATCallbackInfo callbackInfo);
        void onAdVideoStart(string unitId);
        void onAdVideoEnd(string unitId);
        void onAdVideoProgress(string unitId, int progress);
        void onAdCloseButtonClicked(string unitId, ATCallbackInfo callbackInfo);
    }

    public class ATNativeItemProperty
    {
        public ATNativeItemProperty(int x, int y, int width, int height, string backgroundColor, string textColor, int textSize, bool usesPixel) { }
    }

    public class ATNativeConfig
    {
        public ATNativeItemProperty parentProperty, adLogoProperty, appIconProperty, ctaButtonProperty, descProperty, mainImageProperty, titleProperty;
    }

    public class ATNativeAdView
    {
        public ATNativeAdView(ATNativeConfig config) { }
    }

    public class ATNativeAd
    {
        public static readonly ATNativeAd Instance = new ATNativeAd();
        HashSet<string> _ready { get { return ATRunner.Ready("native"); } }
        ATNativeAdListener _listener;

        public void setListener(ATNativeAdListener listener) { _listener = listener; }

        public void loadNativeAd(string placementId, Dictionary<string, object> extra)
        {
            ATRunner.Load("native", placementId, () => _listener?.onAdLoaded(placementId));
        }

        public bool hasAdReady(string placementId) { return _ready.Contains(placementId); }

        /// <summary>
        /// The view and its layout are ignored and nothing is drawn; the SDK renders the ad into
        /// the view's layout.
        /// </summary>
        public void renderAdToScene(string placementId, ATNativeAdView view)
        {
            if (!_ready.Remove(placementId)) return;
            Debug.LogFormat("[AnyThinkAds] native {0}: shown", placementId);
            var info = new ATCallbackInfo(placementId);
            ATRunner.Later(0, () => _listener?.onAdImpressed(placementId, info));
        }

        /// <summary>
        /// Only logs; the SDK takes the rendered ad view off the screen.
        /// </summary>
        public void cleanAdView(string placementId, ATNativeAdView view) { Debug.LogFormat("[AnyThinkAds] native {0}: removed", placementId); }
    }
}
