// Stand-in for the TopOn (AnyThink) ad SDK: banners. A load is ready a few seconds later; a shown banner is impressed on a later frame.
using System.Collections.Generic;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public interface ATBannerAdListener
    {
        void onAdAutoRefresh(string unitId, ATCallbackInfo callbackInfo);
        void onAdAutoRefreshFail(string unitId, string code, string message);
        void onAdClick(string unitId, ATCallbackInfo callbackInfo);
        void onAdClose(string unitId);
        void onAdImpress(string unitId, ATCallbackInfo callbackInfo);
        void onAdLoad(string unitId);
        void onAdLoadFail(string unitId, string code, string message);
        void onAdCloseButtonTapped(string unitId, ATCallbackInfo callbackInfo);
    }

    public class ATSize
    {
        public ATSize(int width, int height, bool usesPixel) { }
    }

    public class ATRect
    {
        public ATRect(int x, int y, int width, int height, bool usesPixel) { }
    }

    public static class ATBannerAdLoadingExtra
    {
        public const string kATBannerAdLoadingExtraBannerAdSizeStruct = "banner_ad_size_struct";
    }

    public class ATBannerAd
    {
        public static readonly ATBannerAd Instance = new ATBannerAd();
        HashSet<string> _ready { get { return ATRunner.Ready("banner"); } }
        ATBannerAdListener _listener;

        public void setListener(ATBannerAdListener listener) { _listener = listener; }

        public void loadBannerAd(string placementId, Dictionary<string, object> extra)
        {
            ATRunner.Load("banner", placementId, () => _listener?.onAdLoad(placementId));
        }

        /// <summary>
        /// The rect is ignored and nothing is drawn; the SDK places the banner at this rect.
        /// </summary>
        public void showBannerAd(string placementId, ATRect rect) { showBannerAd(placementId); }

        public void showBannerAd(string placementId)
        {
            if (!_ready.Contains(placementId)) return;
            Debug.LogFormat("[AnyThinkAds] banner {0}: shown", placementId);
            var info = new ATCallbackInfo(placementId);
            ATRunner.Later(0, () => _listener?.onAdImpress(placementId, info));
        }

        public void cleanBannerAd(string placementId)
        {
            _ready.Remove(placementId);
            Debug.LogFormat("[AnyThinkAds] banner {0}: removed", placementId);
        }

        /// <summary>
        /// Only logs; the SDK takes the banner off the screen.
        /// </summary>
        public void hideBannerAd(string placementId) { Debug.LogFormat("[AnyThinkAds] banner {0}: hidden", placementId); }
    }
}
