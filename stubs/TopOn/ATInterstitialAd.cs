// Stand-in for the TopOn (AnyThink) ad SDK: interstitials. A load is ready a few seconds later; a show takes the screen,
// plays for a short while, ends and closes.
using System.Collections.Generic;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public interface ATInterstitialAdListener
    {
        void onInterstitialAdClick(string unitId, ATCallbackInfo callbackInfo);
        void onInterstitialAdClose(string unitId, ATCallbackInfo callbackInfo);
        void onInterstitialAdEndPlayingVideo(string unitId);
        void onInterstitialAdFailedToPlayVideo(string unitId, string code, string message);
        void onInterstitialAdLoad(string unitId);
        void onInterstitialAdLoadFail(string unitId, string code, string message);
        void onInterstitialAdShow(string unitId, ATCallbackInfo callbackInfo);
        void onInterstitialAdStartPlayingVideo(string unitId, ATCallbackInfo callbackInfo);
        void onInterstitialAdFailedToShow(string unitId);
        void onInterstitialAdEndPlayingVideo(string unitId, ATCallbackInfo callbackInfo);
    }

    public class ATInterstitialAd
    {
        public static readonly ATInterstitialAd Instance = new ATInterstitialAd();
        HashSet<string> _ready { get { return ATRunner.Ready("interstitial"); } }
        ATInterstitialAdListener _listener;

        public void setListener(ATInterstitialAdListener listener) { _listener = listener; }

        /// <summary>
        /// The extras are dropped here; the SDK passes them along with the load request.
        /// </summary>
        public void loadInterstitialAd(string placementId, Dictionary<string, string> extra)
        {
            ATRunner.Load("interstitial", placementId, () => _listener?.onInterstitialAdLoad(placementId));
        }

        public bool hasInterstitialAdReady(string placementId) { return _ready.Contains(placementId); }

        public void showInterstitialAd(string placementId)
        {
            if (!_ready.Remove(placementId))
            {
                ATRunner.Later(0, () => _listener?.onInterstitialAdFailedToShow(placementId));
                return;
            }
            Debug.LogFormat("[AnyThinkAds] interstitial {0}: playing", placementId);
            var info = new ATCallbackInfo(placementId);
            ATRunner.PlayFullScreen(() =>
            {
                _listener?.onInterstitialAdShow(placementId, info);
                _listener?.onInterstitialAdStartPlayingVideo(placementId, info);
            }, () =>
            {
                _listener?.onInterstitialAdEndPlayingVideo(placementId, info);
                _listener?.onInterstitialAdClose(placementId, info);
            });
        }
    }
}
