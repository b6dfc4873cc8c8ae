/*
 * Stays retained after its setup event and forwards each WareHouseGetBagRequest to
 * WareHouseMessageSender, which asks the server for the bag.
 */
using Zalrevik;
using strange.extensions.command.impl;
using UnityEngine;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace TinyFarm.WareHouse
{
    public class WareHouseCommand : EventCommand
    {
        [Inject]
        public WareHouseMessageSender messageSender { get; set; }

        public override void Execute()
        {
            Retain();
            Debug.Log("[WareHouse] WareHouseCommand start.");

            dispatcher.AddListener(FarmEventType.WareHouseGetBagRequest, WareHouseGetBagRequest);

            Debug.Log("[WareHouse] WareHouseCommand end.");
        }

        private void WareHouseGetBagRequest(IEvent data)
        {
            // The event is passed on, but the sender does not read it.
            messageSender.WareHouseGetBagRequest(data);
        }
    }
}
