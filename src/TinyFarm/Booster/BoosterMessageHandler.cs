/*
 * Relays the server's booster_getProgress message to the context dispatcher as
 * BoosterGetQuestComplete, and stays retained so the listener outlives Execute.
 */
using Zalrevik;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.context.api;

namespace TinyFarm.Booster
{
    public class BoosterMessageHandler : EventCommand
    {
        [Inject] public IMessageDispatcher messageDispatcher { get; set; }
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher contextDispathcer { get; set; }

        public override void Execute()
        {
            Retain();
            messageDispatcher.AddListener(FarmMessageType.booster_getProgress, booster_getProgress);
        }

        private void booster_getProgress(IEvent data)
        {
            // Passes the received event itself as the data, not its data field.
            contextDispathcer.Dispatch(FarmEventType.BoosterGetQuestComplete, data);
        }
    }
}
