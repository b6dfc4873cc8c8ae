/*
 * Sends the bare wareHouse_getBag message type as the bag request; the event argument is not used.
 */
using Zalrevik;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace TinyFarm.WareHouse
{
    public class WareHouseMessageSender : BasedMessageSender
    {
        public void WareHouseGetBagRequest(IEvent data)
        {
            SendType(FarmMessageType.wareHouse_getBag);
        }
    }
}
