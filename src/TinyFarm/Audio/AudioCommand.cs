/*
 * Mutes background music during full-screen ads: after its setup event the command stays alive and
 * turns shown and closed events for rewarded videos and interstitials into AudioStopBGM and
 * AudioPlayBGM, which AudioMediator passes on to AudioPlayer.
 */
using Zalrevik;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace TinyFarm.Audio
{
    public class AudioCommand : EventCommand
    {
        public override void Execute()
        {
            // Retain keeps the command alive so the ad listener stays registered.
            Retain();
            dispatcher.AddListener(FarmEventType.AdsCommonEvent, OnAdsEvent);
        }

        /// <summary>
        /// The payload must be an AdsEvent; other ad kinds, and action types other than Shown and
        /// Closed, change nothing.
        /// </summary>
        private void OnAdsEvent(IEvent data)
        {
            var adsEvent = ((AdsEvent) data.data);
            if ((adsEvent.IsRewardedVideo || adsEvent.IsInterstitialAd))
            {
                if (adsEvent.ActionType == AdsActionType.Shown)
                {
                    Debug.Log("[AudioCommand]---AudioStopBGM");
                    dispatcher.Dispatch(FarmEventType.AudioStopBGM);
                }
                else if (adsEvent.ActionType == AdsActionType.Closed)
                {
                    Debug.Log("[AudioCommand]---AudioPlayBGM");
                    dispatcher.Dispatch(FarmEventType.AudioPlayBGM);
                }
            }
        }
    }
}
