/*
 * Turns booster UI events into server requests: after its setup event it stays retained and
 * forwards the quest-list, complete and reward requests to BoosterMessageSender.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace TinyFarm.Booster
{
    public class BoosterCommand : EventCommand
    {
        [Inject] public BoosterMessageSender messageSender { get; set; }

        public override void Execute()
        {
            Retain();
            Debug.Log("[Booster] BoosterCommand start.");
            dispatcher.AddListener(FarmEventType.BoosterGetQuestRequest, BoosterGetQuestRequest);
            dispatcher.AddListener(FarmEventType.BoosterGetQuestRewardRequset, BoosterGetQuestRewardRequset);
            dispatcher.AddListener(FarmEventType.BoosterCompleteQuestRequest, BoosterCompleteQuestRequest);
            Debug.Log("[Booster] BoosterCommand Initialized.");
        }

        /// <summary>
        /// The list request carries no payload, so the no-argument listener form is used.
        /// </summary>
        private void BoosterGetQuestRequest()
        {
            messageSender.BoosterGetQuestRequest();
        }

        /// <summary>
        /// The event payload must be a boxed int quest id; any other type makes the unboxing cast
        /// throw.
        /// </summary>
        private void BoosterCompleteQuestRequest(IEvent data)
        {
            messageSender.BoosterCompleteQuestRequest((int) data.data);
        }

        private void BoosterGetQuestRewardRequset(IEvent data)
        {
            messageSender.BoosterGetQuestRewardRequset((int) data.data);
        }
    }
}
