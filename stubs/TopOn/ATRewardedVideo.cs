// Stand-in for the TopOn (AnyThink) ad SDK: rewarded videos. A load is ready a few seconds later; a show takes the screen,
// plays for a short while, rewards, ends and closes.
using System.Collections.Generic;
using UnityEngine;

namespace AnyThinkAds.Api
{
    public interface ATRewardedVideoListener
    {
        void onRewardedVideoAdLoaded(string unitId);
        void onRewardedVideoAdLoadFail(string unitId, string code, string message);
        void onRewardedVideoAdPlayStart(string unitId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayEnd(string unitId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayFail(string unitId, string code, string message);
        void onRewardedVideoAdPlayClosed(string unitId, bool isReward, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayClicked(string unitId, ATCallbackInfo callbackInfo);
        void onReward(string unitId, ATCallbackInfo callbackInfo);
    }

    public class ATRewardedVideo
    {
        public static readonly ATRewardedVideo Instance = new ATRewardedVideo();
        HashSet<string> _ready { get { return ATRunner.Ready("rewarded video"); } }
        ATRewardedVideoListener _listener;

        public void setListener(ATRewardedVideoListener listener) { _listener = listener; }

        public void addsetting(string placementId, Dictionary<string, object> settings)
        {
            // Only logs the network keys; the SDK applies these settings to the placement's
            // networks.
            Debug.LogFormat("[AnyThinkAds] rewarded video {0}: settings for networks {1}", placementId, string.Join(",", settings.Keys));
        }

        public void loadVideoAd(string placementId, Dictionary<string, string> extra)
        {
            ATRunner.Load("rewarded video", placementId, () => _listener?.onRewardedVideoAdLoaded(placementId));
        }

        public bool hasAdReady(string placementId) { return _ready.Contains(placementId); }

        public void showAd(string placementId)
        {
            if (!_ready.Remove(placementId))
            {
                ATRunner.Later(0, () => _listener?.onRewardedVideoAdPlayFail(placementId, "4001", "no ad ready"));
                return;
            }
            Debug.LogFormat("[AnyThinkAds] rewarded video {0}: playing", placementId);
            var info = new ATCallbackInfo(placementId);
            ATRunner.PlayFullScreen(() => _listener?.onRewardedVideoAdPlayStart(placementId, info), () =>
            {
                _listener?.onReward(placementId, info);
                _listener?.onRewardedVideoAdPlayEnd(placementId, info);
                // isReward is always true here; the SDK reports whether the viewer earned the
                // reward.
                _listener?.onRewardedVideoAdPlayClosed(placementId, true, info);
            });
        }
    }
}
